using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the parts of the game's scene that a test needs, on a new engine world, and runs frames.
/// </summary>
public static class Scene
{
    public const float FRAME = 1f / 30;

    /// <summary>
    /// Runs frames for the seconds given.
    /// </summary>
    public static void Run(float seconds)
    {
        int frames = (int)Math.Round(seconds / FRAME);
        for (int i = 0; i < frames; i++)
        {
            Engine.Step(FRAME);
        }
    }

    /// <summary>
    /// A new world with EffectMgr and EffectModule, after the frame in which the setup loads.
    /// </summary>
    public static EffectMgr LoadEffects()
    {
        Engine.Reset();
        EffectMgr manager = new GameObject("EffectMgr").AddComponent<EffectMgr>();
        GameObject module = new GameObject("EffectModule");
        module.AddComponent<EffectModule>().fxDNS = module.AddComponent<FXDNS>();
        Engine.Step(FRAME);
        return manager;
    }

    public static T Create<T>(string name, GameObject parent = null) where T : Component
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.parent = parent.transform;
        }
        return go.AddComponent<T>();
    }

    public static int LiveEffects()
    {
        return UnityEngine.Object.FindObjectsOfType<EffectComponent>().Length;
    }

    /// <summary>
    /// What the action logs.
    /// </summary>
    public static string Log(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    public static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True((expected - actual).magnitude < 0.001f, "expected " + expected + ", was " + actual);
    }
}
