// Stand-in for the Unity engine's frame clock, input, log and layer names.
using System;

namespace UnityEngine
{
    public static class Time
    {
        public static float time
        {
            get { return (float)Engine.s_time; }
        }

        public static float deltaTime
        {
            get { return Engine.s_deltaTime; }
        }
    }

    public static class Input
    {
        /// <summary>
        /// True in the frame after Engine.Click, for the left button (0).
        /// </summary>
        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && Engine.s_mouseDown;
        }
    }

    /// <summary>
    /// Writes to the console.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class LayerMask
    {
        /// <summary>
        /// The engine's built-in layers; -1 for any other name.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            switch (layerName)
            {
                case "Default": return 0;
                case "TransparentFX": return 1;
                case "Ignore Raycast": return 2;
                case "Water": return 4;
                case "UI": return 5;
                default: return -1;
            }
        }
    }
}
