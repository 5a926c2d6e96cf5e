/*
 * Sets up the fight scene by hand and plays a scripted session on the stub engine's clock. Main
 * creates each manager object, adds the game's scripts and fills their fields (effect name mapper,
 * aniform prefab, audio sources, blood items, timer renderers and digit sprites). It then
 * alternates simulated input with Run, which steps frames of FRAME seconds. Clicks reach the
 * scripts only through Engine.Click, while pointer enter and exit are called directly on the
 * components. Run prints the timer's two digits and the count of live EffectComponent objects each
 * time the clock passes a whole second.
 */
using System;
using UnityEngine;

/// <summary>
/// Does the engine's part for the fight scene: creates its objects with the game's scripts on
/// them, runs frames of 1/30 s and passes on what a player does, as the event system would.
/// </summary>
public class Program
{
    private const float FRAME = 1f / 30;

    private static UITimeRecoder s_timer;

    public static void Main()
    {
        new GameObject("EffectMgr").AddComponent<EffectMgr>();
        GameObject module = new GameObject("EffectModule");
        // PlayEffect reads EffectModule.Instance.fxDNS to turn an animation's effect names into
        // real names, so the mapper must be set here.
        module.AddComponent<EffectModule>().fxDNS = module.AddComponent<FXDNS>();

        GameObject core = new GameObject("GameCore");
        // Resources.Load returns a plain Object, hence the cast; this one-element array is what
        // SpawnAniform picks from.
        core.AddComponent<GameCore>().aniformPrefabs = new GameObject[] { (GameObject)Resources.Load("aniform/red") };

        GameObject audio = new GameObject("Audio");
        AudioManager audioManager = audio.AddComponent<AudioManager>();
        audioManager.bgm = CreateChild(audio, "bgm").AddComponent<AudioSource>();
        audioManager.beHit = CreateChild(audio, "beHit").AddComponent<AudioSource>();
        audioManager.hit = CreateChild(audio, "hit").AddComponent<AudioSource>();
        audioManager.victory = CreateChild(audio, "victory").AddComponent<AudioSource>();
        audioManager.swoosh = CreateChild(audio, "swoosh").AddComponent<AudioSource>();

        GameObject blood = new GameObject("Blood");
        BloodController bloodController = blood.AddComponent<BloodController>();
        bloodController.bloods = new GameObject[] { CreateBloodItem(blood, "blood1"), CreateBloodItem(blood, "blood2") };

        UITrigger startButton = new GameObject("StartButton").AddComponent<UITrigger>();

        GameObject timer = new GameObject("Timer");
        s_timer = timer.AddComponent<UITimeRecoder>();
        s_timer.leftNum = CreateChild(timer, "left").AddComponent<SpriteRenderer>();
        s_timer.rightNum = CreateChild(timer, "right").AddComponent<SpriteRenderer>();
        // Sprites named "0" to "9", so Digit can print a renderer's digit from its sprite's name.
        s_timer.number = new Sprite[10];
        for (int i = 0; i < 10; i++)
        {
            s_timer.number[i] = new Sprite();
            s_timer.number[i].name = i.ToString();
        }

        // Half a second of frames first, so each script has had Start before any input arrives.
        Run(0.5f);
        Console.WriteLine("> pointer on the start button, click");
        startButton.PointerEnter();
        // Input sees this click in the first frame of the next Run, not at once.
        Engine.Click();
        Run(0.5f);
        startButton.PointerExit();

        // Taken after the start click has had time to spawn an aniform; index 0 throws if no
        // controller exists yet.
        AnimationController first = UnityEngine.Object.FindObjectsOfType<AnimationController>()[0];
        Console.WriteLine("> pointer on " + first.name);
        first.PointEnter();
        for (int i = 0; i < 3; i++)
        {
            Console.WriteLine("> click");
            Engine.Click();
            Run(1);
        }
        Run(1);

        AnimationController next = Array.Find(UnityEngine.Object.FindObjectsOfType<AnimationController>(), c => c != first);
        Console.WriteLine("> pointer on the next " + next.name + ", click");
        first.PointExit();
        next.PointEnter();
        Engine.Click();
        // Runs until the clock reaches 63 s, however long the earlier steps took; for example, at
        // 9.5 s this runs 53.5 s.
        Run(63 - Time.time);
    }

    private static GameObject CreateChild(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    private static GameObject CreateBloodItem(GameObject parent, string name)
    {
        GameObject go = CreateChild(parent, name);
        BloodItem item = go.AddComponent<BloodItem>();
        item.blood = CreateChild(go, "blood").AddComponent<SpriteRenderer>();
        item.blood2 = CreateChild(go, "blood2").AddComponent<SpriteRenderer>();
        return go;
    }

    /// <summary>
    /// Runs frames for the seconds given, printing the timer and the live effects once a second.
    /// </summary>
    private static void Run(float seconds)
    {
        float end = Time.time + seconds;
        // Steps until the clock reaches end, so a run can pass end by up to one frame.
        while (Time.time < end)
        {
            int second = (int)Time.time;
            Engine.Step(FRAME);
            // True only on the frame that crosses a whole second; for example, a step from 1.98 s
            // to 2.01 s prints once as [ 2 s].
            if ((int)Time.time != second)
            {
                Console.WriteLine(string.Format("[{0,2} s] timer {1}{2}, live effects {3}", (int)Time.time,
                    Digit(s_timer.leftNum), Digit(s_timer.rightNum), UnityEngine.Object.FindObjectsOfType<EffectComponent>().Length));
            }
        }
    }

    private static string Digit(SpriteRenderer renderer)
    {
        // A dash while the renderer has no sprite yet.
        return renderer.sprite == null ? "-" : renderer.sprite.name;
    }
}
