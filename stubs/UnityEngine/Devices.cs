// Stand-in for the Unity engine, not the engine: camera, renderers, sound, particles, input,
// settings and the log. Nothing is drawn or heard; the host reads what would be.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// An orthographic view centred on its object; main is the active camera tagged MainCamera.
    /// </summary>
    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5f;
        public int pixelWidth = 1920, pixelHeight = 1080;
        public float nearClipPlane = 0.3f;

        public static Camera main =>
            Engine.Objects.Where(g => g.CompareTag("MainCamera")).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c);

        float HalfWidth => orthographicSize * pixelWidth / pixelHeight;

        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + new Vector3(
            (position.x / pixelWidth * 2 - 1) * HalfWidth, (position.y / pixelHeight * 2 - 1) * orthographicSize, position.z);

        internal bool Sees(Vector3 point) =>
            Math.Abs(point.x - transform.position.x) <= HalfWidth && Math.Abs(point.y - transform.position.y) <= orthographicSize;
    }

    public class Sprite : Object
    {
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        Material _material;

        public bool enabled = true;

        public Material material => _material ??= new Material();

        /// <summary>
        /// Enabled, on an active object, and with its position inside the main camera's view.
        /// </summary>
        public bool isVisible => enabled && gameObject.Active && Camera.main is Camera camera && camera.Sees(transform.position);
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// Notes the names of the clips it plays in Engine.Sounds.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play() => PlayOneShot(clip);

        public void PlayOneShot(AudioClip clip)
        {
            if (clip)
            {
                Engine.Sounds.Add(clip.name);
            }
        }
    }

    /// <summary>
    /// Alive for its duration from when its object was made or last activated.
    /// </summary>
    public class ParticleSystem : Component
    {
        public float duration = 1f;

        public bool IsAlive(bool withChildren) =>
            gameObject.Active && Engine._time < gameObject._activatedAt + duration - 1e-6
            || withChildren && transform._children.Any(child => child.GetComponent<ParticleSystem>()?.IsAlive(true) == true);
    }

    /// <summary>
    /// The host presses buttons for one frame and holds axes at a value.
    /// </summary>
    public static class Input
    {
        static readonly HashSet<string> _pressed = new HashSet<string>();
        static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();

        public static bool GetButtonDown(string buttonName) => _pressed.Contains(buttonName);

        public static float GetAxis(string axisName) => _axes.GetValueOrDefault(axisName);

        public static void Press(string buttonName) => _pressed.Add(buttonName);

        public static void SetAxis(string axisName, float value) => _axes[axisName] = value;

        internal static void EndFrame() => _pressed.Clear();

        internal static void Clear()
        {
            _pressed.Clear();
            _axes.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class LayerMask
    {
        internal static readonly string[] _names = new string[32];

        internal static void Clear()
        {
            Array.Clear(_names);
            new[] { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" }.CopyTo(_names, 0);
        }

        static LayerMask() => Clear();

        public static int NameToLayer(string layerName) => Array.IndexOf(_names, layerName);
    }

    /// <summary>
    /// One text value a key, kept as key=value lines in the file at path.
    /// </summary>
    public static class PlayerPrefs
    {
        public static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PlayerPrefs.txt");

        static Dictionary<string, string> Load() => File.Exists(path)
            ? File.ReadAllLines(path).Select(line => line.Split('=', 2)).ToDictionary(pair => pair[0], pair => pair[1])
            : new Dictionary<string, string>();

        static void Save(Dictionary<string, string> prefs)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllLines(path, prefs.Select(pair => pair.Key + "=" + pair.Value));
        }

        public static bool HasKey(string key) => Load().ContainsKey(key);

        public static string GetString(string key) => Load().GetValueOrDefault(key, "");

        public static int GetInt(string key) => int.TryParse(GetString(key), out var value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            var prefs = Load();
            prefs[key] = value.ToString();
            Save(prefs);
        }

        public static void DeleteAll() => Save(new Dictionary<string, string>());
    }
}
