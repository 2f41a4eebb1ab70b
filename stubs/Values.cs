// Stand-in for Unity's value types and static services (time, random, log, prefs, application).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
        public void Normalize()
        {
            float m = magnitude;
            if (m > 1e-5f) { x /= m; y /= m; } else { x = 0; y = 0; }
        }
        public static Vector2 operator *(Vector2 v, float d) { return new Vector2(v.x * d, v.y * d); }
        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static float Distance(Vector3 a, Vector3 b)
        {
            float dx = a.x - b.x, dy = a.y - b.y, dz = a.z - b.z;
            return (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        /// <summary>
        /// Unity converts a Vector3 to a Vector2 implicitly; this stub needs an explicit cast.
        /// </summary>
        public static explicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color32(Color c)
        {
            return new Color32(To(c.r), To(c.g), To(c.b), To(c.a));
        }
        static byte To(float f) { return (byte)Math.Round(Math.Clamp(f, 0f, 1f) * 255f); }
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float timeScale = 1f;
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static void InitState(int seed) { rng = new System.Random(seed); }
        /// <summary>The upper bound is excluded, as in Unity.</summary>
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        /// <summary>
        /// Unity's float Range can return max itself; here NextDouble stays below 1, so max is
        /// never reached.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
    }

    /// <summary>Writes to Player.log in the data folder, not to the host's screen.</summary>
    public static class Debug
    {
        static StreamWriter log;
        static string logPath;
        public static void Log(object message)
        {
            string path = Path.Combine(Application.persistentDataPath, "Player.log");
            if (path != logPath)
            {
                log?.Dispose();
                logPath = path;
                log = new StreamWriter(path, true) { AutoFlush = true };
            }
            log.WriteLine(message);
        }
    }

    /// <summary>Integers kept in prefs.txt in the data folder, so they last between runs.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;
        static string loadedFrom;

        static Dictionary<string, int> Values()
        {
            string path = Path.Combine(Application.persistentDataPath, "prefs.txt");
            if (path != loadedFrom)
            {
                loadedFrom = path;
                values = new Dictionary<string, int>();
                if (File.Exists(path))
                    foreach (string line in File.ReadAllLines(path))
                    {
                        int eq = line.LastIndexOf('=');
                        if (eq > 0) values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1));
                    }
            }
            return values;
        }

        public static int GetInt(string key)
        {
            int v;
            return Values().TryGetValue(key, out v) ? v : 0;
        }

        /// <summary>
        /// Unity keeps prefs in memory until quit or PlayerPrefs.Save; this stub rewrites the whole
        /// file on every SetInt.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Values()[key] = value;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> kv in values) lines.Add(kv.Key + "=" + kv.Value);
            File.WriteAllLines(loadedFrom, lines);
        }
    }

    public static class Application
    {
        static string dataPath;
        /// <summary>
        /// A folder that lasts: GAME_DATA_PATH when set, else a folder under the user's local data.
        /// The host and tests may point it elsewhere.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null)
                    persistentDataPath = Environment.GetEnvironmentVariable("GAME_DATA_PATH")
                        ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "property-board-game");
                return dataPath;
            }
            set { dataPath = value; Directory.CreateDirectory(value); }
        }

        /// <summary>Asks the host to load scene n at the end of this frame.</summary>
        public static void LoadLevel(int n) { Engine.RequestLoad(n); }
    }

    public class TextAsset
    {
        public string text;
    }

    public static class Resources
    {
        /// <summary>Reads Resources/NAME.xml beside the program.</summary>
        public static T Load<T>(string path) where T : TextAsset, new()
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".xml");
            return File.Exists(file) ? new T { text = File.ReadAllText(file) } : null;
        }
    }
}
