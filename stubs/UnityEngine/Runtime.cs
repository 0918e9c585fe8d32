// A plain stand-in for the Unity engine's frame, screen, touch, saved-settings and level state;
// the start sets what the engine would.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
    }

    public static class Screen
    {
        public static int width;
        public static int height;
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static Touch[] touches = new Touch[0];
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static int GetInt(string key)
        {
            return ints.GetValueOrDefault(key);
        }

        public static void Save()
        {
        }
    }

    public static class Application
    {
        public static int loadedLevel;
        public static int levelCount;
        // The level the start loads before the next frame; -1 when none is asked for.
        public static int levelToLoad = -1;

        public static void LoadLevel(int index)
        {
            levelToLoad = index;
        }
    }
}
