// Stand-in for Unity's player services: Time, Input, PlayerPrefs, Resources, Debug, Application,
// scene loading and the Android bridge. Written for this project; saved values go to a file in
// the working folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;

        public static float deltaTime { get; internal set; }
        public static float time { get { return (float)now; } }
        public static float timeScale { get; set; } = 1;
    }

    public static class Input
    {
        static bool held, pressedNow, releasedNow;

        public static Vector3 mousePosition { get; private set; }

        /// <summary>Set by the host before a frame: whether the button is held and where the pointer is.</summary>
        public static void SetMouse(bool pressed, Vector3 position)
        {
            pressedNow = pressed && !held;
            releasedNow = !pressed && held;
            held = pressed;
            mousePosition = position;
        }

        internal static void EndFrame() { pressedNow = releasedNow = false; }

        /// <summary>
        /// Only button 0 is tracked, so other buttons always read false here, unlike Unity.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && pressedNow; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && releasedNow; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
    }

    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, object> values;

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (!File.Exists(FileName)) return values;
                foreach (string line in File.ReadAllLines(FileName))
                {
                    string[] parts = line.Split('\t');
                    values[parts[0]] = parts[1] == "i" ? (object)int.Parse(parts[2]) : parts[2];
                }
                return values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static int GetInt(string key)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is int ? (int)value : 0;
        }

        public static string GetString(string key)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is string ? (string)value : string.Empty;
        }

        public static void SetInt(string key, int value) { Set(key, value); }

        public static void SetString(string key, string value) { Set(key, value); }

        static void Set(string key, object value)
        {
            // Every change writes the file at once, unlike Unity, which keeps changes in memory
            // until Save is called or the player quits.
            Values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save()
        {
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, object> pair in Values)
            {
                text.Append(pair.Key).Append(pair.Value is int ? "\ti\t" : "\ts\t").Append(pair.Value).Append('\n');
            }
            File.WriteAllText(FileName, text.ToString());
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        /// <summary>Resources/PATH.wav gives an AudioClip, Resources/PATH.txt a TextAsset; otherwise null.</summary>
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string name = Path.GetFileName(path);
            if (File.Exists(file + ".txt")) return new TextAsset { name = name, text = File.ReadAllText(file + ".txt") };
            if (!File.Exists(file + ".wav")) return null;
            byte[] data = File.ReadAllBytes(file + ".wav");
            int byteRate = 1, dataSize = 0;
            for (int at = 12; at + 8 <= data.Length; at += 8 + BitConverter.ToInt32(data, at + 4))
            {
                string chunk = Encoding.ASCII.GetString(data, at, 4);
                if (chunk == "fmt ") byteRate = BitConverter.ToInt32(data, at + 16);
                if (chunk == "data") dataSize = BitConverter.ToInt32(data, at + 4);
            }
            return new AudioClip { name = name, length = (float)dataSize / byteRate };
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Application
    {
        /// <summary>
        /// Always LinuxPlayer, whatever the machine, unlike Unity, which gives the platform
        /// actually running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        public static void LoadLevel(string name) { Engine.RequestScene(name); }
    }

    public class AndroidJavaObject : IDisposable
    {
        public void Call(string methodName) { }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }

        /// <summary>
        /// Always gives the type's default value, unlike Unity, which reads the static field
        /// through Java.
        /// </summary>
        public T GetStatic<T>(string fieldName) { return default(T); }
    }

    public static class Gizmos
    {
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class ContextMenu : Attribute
    {
        public ContextMenu(string itemName) { }
    }

    public class ExecuteInEditMode : Attribute { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { Engine.RequestScene(sceneBuildIndex); }
    }
}
