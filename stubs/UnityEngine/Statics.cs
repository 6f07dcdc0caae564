// Stand-in for the Unity engine, not the engine: time, input, random numbers, the log, quitting and
// PlayerPrefs, kept in a text file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime;
        internal static double now; // scaled time since the start
    }

    public static class Input
    {
        public static Vector3 mousePosition; // (host) settable
        public static bool leftButtonHeld; // (host)

        public static bool GetMouseButton(int button)
        {
            return button == 0 && leftButtonHeld;
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        /// <summary>
        /// (host) Fixes the rolls that follow, for tests.
        /// </summary>
        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (float)generator.NextDouble() * (maxInclusive - minInclusive);
        }

        public static int Range(int minInclusive, int maxExclusive)
        {
            return generator.Next(minInclusive, maxExclusive);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit()
        {
            quitting?.Invoke();
        }
    }

    /// <summary>
    /// The values last from one run to the next: they are kept in the file that the environment
    /// variable PLAYERPREFS names, else PlayerPrefs.txt in the working directory, written at each
    /// change. A missing key reads as 0.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string Path => Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt";

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(Path)
                        ? File.ReadAllLines(Path).Select(line => line.Split('=', 2)).ToDictionary(pair => pair[0], pair => pair[1])
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        static void Save(string key, string value)
        {
            Values[key] = value;
            File.WriteAllLines(Path, Values.Select(pair => pair.Key + "=" + pair.Value));
        }

        public static int GetInt(string key)
        {
            return int.TryParse(Values.GetValueOrDefault(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            Save(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static float GetFloat(string key)
        {
            return float.TryParse(Values.GetValueOrDefault(key), NumberStyles.Float, CultureInfo.InvariantCulture, out float value) ? value : 0f;
        }

        public static void SetFloat(string key, float value)
        {
            Save(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        /// <summary>
        /// (host) For tests.
        /// </summary>
        public static void DeleteAll()
        {
            Values.Clear();
            File.Delete(Path);
        }
    }
}
