// Part of the Unity engine stand-in: time, input, saved data, the application, scenes, and the
// plain components that only hold their values (animation, audio, text, UI).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal static float frameDelta;
        static float scale = 1;

        /// <summary>
        /// Scaled seconds since the program started.
        /// </summary>
        public static float time { get; internal set; }

        /// <summary>
        /// Scaled seconds of this frame, or the fixed step inside FixedUpdate.
        /// </summary>
        public static float deltaTime => Loop.inFixedStep ? Loop.fixedStep : frameDelta;

        public static float timeScale { get => scale; set => scale = Math.Max(0, value); }
    }

    public enum KeyCode
    {
        A,
        D,
        W,
        S,
        LeftArrow,
        RightArrow,
        Escape
    }

    public static class Input
    {
        static readonly string[] keyNames = { "a", "d", "w", "s", "left", "right", "escape" };

        /// <summary>
        /// True in the one frame after the key went down.
        /// </summary>
        public static bool GetKeyDown(string name) => Loop.keys.Contains(name);

        public static bool GetKeyDown(KeyCode key) => GetKeyDown(keyNames[(int)key]);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void DrawRay(Vector3 start, Vector3 dir)
        {
        }
    }

    /// <summary>
    /// Saved data, kept in one plain file: a line per key with its kind (i, f or s) and value.
    /// </summary>
    public static class PlayerPrefs
    {
        static string path = "playerprefs.txt";
        static Dictionary<string, (char kind, string value)> saved;

        internal static string file
        {
            get => path;
            set
            {
                path = value;
                saved = null;
            }
        }

        static Dictionary<string, (char kind, string value)> Data()
        {
            if (saved == null)
            {
                saved = new Dictionary<string, (char, string)>();
                if (File.Exists(path))
                    foreach (string[] line in File.ReadAllLines(path).Select(l => l.Split('\t', 3)).Where(l => l.Length == 3))
                        saved[line[0]] = (line[1][0], line[2]);
            }
            return saved;
        }

        static void Set(string key, char kind, string value)
        {
            Data()[key] = (kind, value);
            File.WriteAllLines(path, saved.Select(p => p.Key + "\t" + p.Value.kind + "\t" + p.Value.value));
        }

        static string Get(string key, char kind) => Data().TryGetValue(key, out var v) && v.kind == kind ? v.value : null;

        public static int GetInt(string key, int defaultValue = 0) => Get(key, 'i') is string v ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;

        public static float GetFloat(string key) => float.Parse(Get(key, 'f') ?? "0", CultureInfo.InvariantCulture);

        public static string GetString(string key) => Get(key, 's') ?? "";

        public static void SetInt(string key, int value) => Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));

        public static void SetFloat(string key, float value) => Set(key, 'f', value.ToString(CultureInfo.InvariantCulture));

        public static void SetString(string key, string value) => Set(key, 's', value);

        public static void DeleteAll()
        {
            Data().Clear();
            File.WriteAllText(path, "");
        }
    }

    public static class Application
    {
        /// <summary>
        /// Raised by Quit; the host ends the program.
        /// </summary>
        internal static event Action quitting;

        public static int loadedLevel { get; internal set; }

        public static void Quit() => quitting?.Invoke();

        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The active camera tagged MainCamera.
        /// </summary>
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public class AsyncOperation
    {
        internal int scene;

        public float progress { get; internal set; }

        public bool isDone { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>
    /// Remembers the last state played and the bools set.
    /// </summary>
    public class Animator : Behaviour
    {
        internal string state = "";
        internal readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void Play(string stateName) => state = stateName;

        public void SetBool(string boolName, bool value) => bools[boolName] = value;
    }

    public class Animation : Behaviour
    {
    }

    public class AnimationClip : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    /// <summary>
    /// Holds its clip, volume and enabled state; nothing is heard.
    /// </summary>
    public class AudioSource : Behaviour
    {
        internal bool playing;

        public AudioClip clip;
        public float volume = 1;

        public void Play() => playing = true;

        public void PlayOneShot(AudioClip oneShot)
        {
        }
    }

    public class SkinnedMeshRenderer : Component
    {
        public bool enabled = true;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        float fill = 1;

        public Sprite sprite;

        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0, 1); }
    }

    public class Button : Behaviour
    {
        public Image image { get; set; }
    }

    /// <summary>
    /// Its value stays between 0 and maxValue.
    /// </summary>
    public class Slider : Behaviour
    {
        float current, max = 1;

        public float maxValue
        {
            get => max;
            set
            {
                max = value;
                current = Math.Clamp(current, 0, Math.Max(0, max));
            }
        }

        public float value { get => current; set => current = Math.Clamp(value, 0, Math.Max(0, max)); }

        public bool IsActive() => isActiveAndEnabled;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The builders of the scenes by index, filled by the host.
        /// </summary>
        internal static readonly List<Action> scenes = new List<Action>();

        /// <summary>
        /// At the end of this frame the loaded scene's objects are destroyed and the scene is built.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => Loop.RequestLoad(sceneBuildIndex);

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Loop.RequestLoadAsync(sceneBuildIndex);
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// The namespace is only named by a using in the scripts.
    /// </summary>
    internal static class EventSystemsNamespace
    {
    }
}
