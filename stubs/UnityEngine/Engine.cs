// Stand-in for the Unity engine (not Unity itself): console log, application and screen
// settings, and PlayerPrefs kept in memory. See README.md.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("[error] " + message);
        }
    }

    public static class Application
    {
        // True as in the Unity editor; a run that plays a phone sets it false before JALDELIX.Init.
        public static bool isEditor = true;
        public static string unityVersion = "2019.4.40f1";
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static float GetFloat(string key, float defaultValue)
        {
            object value;
            return values.TryGetValue(key, out value) ? (float)value : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            values[key] = value;
        }

        public static string GetString(string key, string defaultValue)
        {
            object value;
            return values.TryGetValue(key, out value) ? (string)value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }
    }
}
