// Stand-in for the rest of the Unity player the scripts touch: Time, Screen, Application,
// PlayerPrefs (kept in a JSON file), Debug, Camera, audio, animation, Renderer, GUI labels, Gizmos.
// Nothing is drawn or heard: what would be is recorded.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static float fixedDeltaTime { get; set; } = 0.02f;

        internal static void Reset()
        {
            deltaTime = time = 0;
            timeScale = 1;
            fixedDeltaTime = 0.02f;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4 }

    public static class Screen
    {
        public static int width { get; set; }
        public static int height { get; set; }
        /// <summary>0 when the device does not tell.</summary>
        public static float dpi { get; set; }
        public static int sleepTimeout { get; set; }

        internal static void Reset()
        {
            width = 1280;
            height = 720;
            dpi = 0;
        }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        /// <summary>Loads at the end of the frame: objects not kept go, the level is built again.</summary>
        [Obsolete("Use SceneManager.LoadScene")]
        public static void LoadLevel(int index) => Host.LoadLevel(index);

        [Obsolete("Use SceneManager.LoadScene")]
        public static void LoadLevel(string name)
        {
            int index = Array.IndexOf(Host.LevelNames, name);
            if (index < 0)
                Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
            else
                Host.LoadLevel(index);
        }

        public static void Quit()
        {
            PlayerPrefs.Save();
            Host.QuitRequested = true;
        }
    }

    public static class PlayerPrefs
    {
        internal static string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity3d", "PlayerPrefs.json");
        static Dictionary<string, JsonElement> values;

        static Dictionary<string, JsonElement> Values => values ??= File.Exists(file)
            ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file))
            : new Dictionary<string, JsonElement>();

        internal static void Open(string path)
        {
            file = path;
            values = null;
        }

        public static int GetInt(string key) =>
            Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : 0;

        public static void SetInt(string key, int value) => Values[key] = JsonSerializer.SerializeToElement(value);

        public static string GetString(string key) =>
            Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString() : "";

        public static void SetString(string key, string value) => Values[key] = JsonSerializer.SerializeToElement(value);

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            File.WriteAllText(file, JsonSerializer.Serialize(Values));
        }
    }

    public static class Debug
    {
        /// <summary>Host side: where the log goes.</summary>
        public static TextWriter Out = Console.Out;

        public static void Log(object message) => Out.WriteLine(message);

        public static void LogError(object message) => Out.WriteLine("Error: " + message);

        /// <summary>
        /// Unity draws these rays in the Scene view, but here the DrawRay calls do nothing.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        public static Camera main => Host.objects
            .Where(o => o.inScene && o.activeInHierarchy && o.tag == "MainCamera")
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        [Obsolete("Use Camera.main")]
        public static Camera mainCamera => main;

        float TanHalf => (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
        float Aspect => (float)Screen.width / Screen.height;

        /// <summary>Pixels from the bottom left; z is the depth in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = transform.InverseTransformPoint(position);
            float x = p.x / (p.z * TanHalf * Aspect), y = p.y / (p.z * TanHalf);
            return new Vector3((x + 1) / 2 * Screen.width, (y + 1) / 2 * Screen.height, p.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            var local = new Vector3((2 * position.x / Screen.width - 1) * TanHalf * Aspect, (2 * position.y / Screen.height - 1) * TanHalf, 1);
            return new Ray(transform.position, transform.TransformDirection(local).normalized);
        }
    }

    public class AudioClip : Object { }

    public class Texture2D : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool mute;

        /// <summary>Host side: each clip played, with its volume scale.</summary>
        public readonly List<(AudioClip clip, float volumeScale)> played = new List<(AudioClip, float)>();

        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1);

        /// <summary>
        /// Unity plays the clip, but this stub only records it and ignores volume and mute.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) => played.Add((clip, volumeScale));
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();

        public void SetInteger(string name, int value) => integers[name] = value;

        public int GetInteger(string name) => integers.TryGetValue(name, out int v) ? v : 0;
    }

    public class Animation : Behaviour
    {
        string playing;

        /// <summary>
        /// Unity returns false when no clip of that name exists, but this stub always returns true.
        /// </summary>
        public bool Play(string animation)
        {
            playing = animation;
            return true;
        }

        /// <summary>
        /// In Unity this turns false when the clip ends, but here it stays true for the last name
        /// played, until another is played.
        /// </summary>
        public bool IsPlaying(string name) => playing == name;
    }

    public class Material
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public void SetTextureOffset(string name, Vector2 offset) => offsets[name] = offset;

        public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out Vector2 v) ? v : new Vector2(0, 0);
    }

    public class Renderer : Component
    {
        Material shared;

        public Material material => shared ??= new Material();
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public TextAnchor alignment;

        public GUIStyle() { }

        public GUIStyle(GUIStyle other)
        {
            normal = new GUIStyleState { textColor = other.normal.textColor };
            alignment = other.alignment;
        }
    }

    public class GUISkin
    {
        public GUIStyle label = new GUIStyle();
    }

    public static class GUI
    {
        /// <summary>Host side: the labels drawn in this frame's OnGUI.</summary>
        public static readonly List<(Rect position, string text)> labels = new List<(Rect, string)>();

        public static GUISkin skin { get; } = new GUISkin();

        /// <summary>
        /// Unity draws the label with the style, but this stub records only the rectangle and text
        /// and ignores the style.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) => labels.Add((position, text));
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        /// <summary>
        /// Unity draws these in the editor's views, but here the Gizmos calls do nothing.
        /// </summary>
        public static void DrawSphere(Vector3 center, float radius) { }

        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
