// Stand-in for the rest of Unity's runtime API that the scripts call (UnityEngine): Time, Input,
// Animator, Animation, audio, Camera, Canvas, sprites, PlayerPrefs, Debug, Application, Screen and
// the inspector attributes. Nothing is rendered and no sound is played: sources only remember what
// they were told to play.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        internal static float FrameDelta;
        internal static float UnscaledFrameDelta;
        internal static bool InFixedStep;
        static float scale;
        static float fixedDelta;

        /// <summary>
        /// The frame's unscaled time times timeScale; fixedDeltaTime inside FixedUpdate.
        /// </summary>
        public static float deltaTime { get { return InFixedStep ? fixedDelta : FrameDelta; } }
        public static float unscaledDeltaTime { get { return UnscaledFrameDelta; } }

        public static float timeScale
        {
            get { return scale; }
            set { scale = value; }
        }

        public static float fixedDeltaTime
        {
            get { return fixedDelta; }
            set { fixedDelta = value; }
        }
    }

    public enum KeyCode
    {
        C,
        F,
        G,
        O,
        P,
        R,
        T,
        X,
        Escape
    }

    /// <summary>
    /// Reads the key and button states that the host sets between frames (Engine.SetInput).
    /// </summary>
    public static class Input
    {
        public static bool GetKey(KeyCode key) { return Engine.IsHeld(key.ToString()); }
        public static bool GetKeyDown(KeyCode key) { return Engine.IsHeld(key.ToString()) && !Engine.WasHeld(key.ToString()); }
        public static bool GetKeyUp(KeyCode key) { return !Engine.IsHeld(key.ToString()) && Engine.WasHeld(key.ToString()); }
        public static bool GetMouseButtonDown(int button) { return Engine.IsHeld("Mouse" + button) && !Engine.WasHeld("Mouse" + button); }
        public static bool GetButton(string buttonName) { return Engine.IsHeld(buttonName); }
    }

    public class Animator : Behaviour
    {
        Dictionary<int, object> parameters = new Dictionary<int, object>();
        List<AnimationEventStandIn> events = new List<AnimationEventStandIn>();

        class AnimationEventStandIn
        {
            public int Parameter;
            public string Method;
            public float Interval;
            public float Timer;
        }

        /// <summary>
        /// A stable hash of the name.
        /// </summary>
        public static int StringToHash(string name)
        {
            unchecked
            {
                int hash = (int)2166136261;
                foreach (char ch in name)
                {
                    hash = (hash ^ ch) * 16777619;
                }
                return hash;
            }
        }

        public void SetBool(int id, bool value) { parameters[id] = value; }
        public void SetFloat(int id, float value) { parameters[id] = value; }
        public void SetTrigger(int id) { parameters[id] = true; }

        public bool GetBool(int id)
        {
            object value;
            return parameters.TryGetValue(id, out value) && value is bool && (bool)value;
        }

        /// <summary>
        /// Not Unity's API: stands for a looping clip's animation event. While the bool parameter is
        /// true, the named method is called on this object every interval (scaled seconds).
        /// </summary>
        public void AddBoolEvent(string parameter, string method, float interval)
        {
            events.Add(new AnimationEventStandIn { Parameter = StringToHash(parameter), Method = method, Interval = interval });
        }

        internal void RunEvents(float delta)
        {
            foreach (AnimationEventStandIn e in events)
            {
                if (!enabled || !GetBool(e.Parameter))
                {
                    e.Timer = 0f;
                    continue;
                }
                for (e.Timer += delta; e.Timer >= e.Interval && gameObject.activeInHierarchy; e.Timer -= e.Interval)
                {
                    gameObject.SendMessage(e.Method);
                }
            }
        }
    }

    public class Animation : Behaviour
    {
        public string CurrentClip;

        public void PlayQueued(string animation) { CurrentClip = CurrentClip ?? animation; }
        public void CrossFade(string animation, float fadeLength) { CurrentClip = animation; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string clipName)
        {
            name = clipName;
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public AudioClip clip;
        public bool isPlaying;

        /// <summary>
        /// Not Unity's API: the clip this source was last told to play.
        /// </summary>
        public AudioClip LastPlayed;

        public void Play()
        {
            isPlaying = true;
            LastPlayed = clip;
        }

        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip oneShot) { LastPlayed = oneShot; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
    }

    public class Canvas : Behaviour
    {
    }

    public class Sprite : Object
    {
        public Sprite(string spriteName)
        {
            name = spriteName;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    /// <summary>
    /// Kept in memory; when the host names a file, loaded from it and saved to it at each change.
    /// A missing key reads as 0.
    /// </summary>
    public static class PlayerPrefs
    {
        static SortedDictionary<string, object> values;
        static string filePath;

        /// <summary>
        /// Not Unity's API: the host's file of saved values; null keeps them in memory only.
        /// </summary>
        public static void UseFile(string path)
        {
            filePath = path;
            values = new SortedDictionary<string, object>(StringComparer.Ordinal);
            if (path == null || !File.Exists(path))
            {
                return;
            }
            foreach (string line in File.ReadAllLines(path))
            {
                string[] parts = line.Split('\t');
                if (parts.Length == 3)
                {
                    values[parts[0]] = parts[1] == "int" ? (object)int.Parse(parts[2], CultureInfo.InvariantCulture) : float.Parse(parts[2], CultureInfo.InvariantCulture);
                }
            }
        }

        public static int GetInt(string key)
        {
            object value;
            return values.TryGetValue(key, out value) && value is int ? (int)value : 0;
        }

        public static float GetFloat(string key)
        {
            object value;
            return values.TryGetValue(key, out value) && value is float ? (float)value : 0f;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            Save();
        }

        public static void SetFloat(string key, float value)
        {
            values[key] = value;
            Save();
        }

        public static void Save()
        {
            if (filePath != null)
            {
                File.WriteAllText(filePath, Describe("\n"));
            }
        }

        /// <summary>
        /// Not Unity's API: every saved value, one "key, type, value" a line.
        /// </summary>
        public static string Describe(string lineEnd)
        {
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, object> pair in values)
            {
                text.Append(pair.Key).Append('\t').Append(pair.Value is int ? "int" : "float").Append('\t');
                text.Append(((IFormattable)pair.Value).ToString(null, CultureInfo.InvariantCulture)).Append(lineEnd);
            }
            return text.ToString();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }

        /// <summary>
        /// Counted in Engine.ExceptionCount.
        /// </summary>
        public static void LogException(Exception exception)
        {
            Engine.ExceptionCount++;
            Console.WriteLine("Exception: " + exception);
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration)
        {
        }
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            Console.WriteLine("Application.OpenURL: " + url);
        }

        /// <summary>
        /// Ends the host's loop.
        /// </summary>
        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            Engine.QuitRequested = true;
        }

        public static void LoadLevel(int index)
        {
            SceneManagement.SceneManager.LoadScene(index);
        }
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public class AsyncOperation
    {
        internal int BuildIndex;

        public bool isDone { get; private set; }
        public float progress { get; private set; }

        /// <summary>
        /// Loading runs up to 0.9, as in Unity; true once the load time has passed.
        /// </summary>
        internal bool Advance(float share)
        {
            progress = Math.Min(0.9f, progress + share * 0.9f);
            return progress >= 0.9f;
        }

        internal void Finish()
        {
            progress = 1f;
            isDone = true;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute
    {
        public readonly string MenuItem;

        public ContextMenu(string itemName)
        {
            MenuItem = itemName;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }
}
