// Stand-in for the Unity engine (not Unity's code): time, touch input, saved preferences, sphere casts
// and the device's outputs. Rendering is not rebuilt: what a device would play, show or shake prints one
// line, so a run shows it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public enum TouchPhase { Began }

    public struct Touch
    {
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static readonly List<Touch> touches = new List<Touch>();

        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetButtonDown(string buttonName) => false;
    }

    public enum RuntimePlatform { WindowsEditor, Android }

    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.Android;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout;
        public static int width = 1080;
        public static int height = 1920;
    }

    /// <summary>Saved values, kept in one file per user (unity3d/prefs under the user's config folder).</summary>
    public static class PlayerPrefs
    {
        static string Ruta => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "unity3d", "prefs");

        static Dictionary<string, int> Leer() => File.Exists(Ruta)
            ? File.ReadAllLines(Ruta).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        static void Guardar(Dictionary<string, int> d)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Ruta));
            File.WriteAllLines(Ruta, d.Select(p => p.Key + "=" + p.Value));
        }

        public static int GetInt(string key, int defaultValue = 0) => Leer().TryGetValue(key, out int v) ? v : defaultValue;
        public static bool HasKey(string key) => Leer().ContainsKey(key);
        public static void DeleteAll() => Guardar(new Dictionary<string, int>());

        public static void SetInt(string key, int value)
        {
            var d = Leer();
            d[key] = value;
            Guardar(d);
        }
    }

    /// <summary>A sphere collider: its centre is the object's position, its radius scales with the object.</summary>
    public class Collider : Component
    {
        public float radius = 0.5f;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>Every collider on an active object that the swept sphere reaches, nearest first.</summary>
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance)
        {
            Vector3 d = direction.normalized;
            var hits = new List<RaycastHit>();
            foreach (GameObject go in Host.Objects)
            {
                Collider c = go.GetComponent<Collider>();
                if (c == null || !go.activeInHierarchy) continue;
                Vector3 s = go.transform.lossyScale;
                float r = radius + c.radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
                Vector3 oc = go.transform.position - origin;
                float along = Vector3.Dot(oc, d);
                float side2 = Vector3.Dot(oc, oc) - along * along;
                if (side2 > r * r) continue;
                float t = Math.Max(0, along - (float)Math.Sqrt(r * r - side2));
                if (t > maxDistance) continue;
                Vector3 centre = origin + d * t;
                hits.Add(new RaycastHit { point = centre + (go.transform.position - centre).normalized * radius, distance = t, collider = c });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip, float volumeScale) => Console.WriteLine($"[sound] {clip?.name} ({volumeScale:0.##})");
    }

    public class ParticleSystem : Component
    {
        public void Play() => Console.WriteLine($"[fx] {name} at {transform.position}");
    }

    public static class Handheld
    {
        public static void Vibrate() => Console.WriteLine("[vibrate]");
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine("[log] " + message);
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Color GetColor(string property) => colors.TryGetValue(property, out Color c) ? c : Color.white;
        public void SetColor(string property, Color color) { colors[property] = color; }
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class TrailRenderer : Renderer { }

    public class Sprite : Object { }

    public class Camera : Component
    {
        public float fieldOfView = 60;

        public static Camera main => Host.Objects.Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>Perspective projection to pixels, origin at the bottom left.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float f = Screen.height / 2f / (float)Math.Tan(fieldOfView * Math.PI / 360);
            float z = Math.Abs(p.z) < 1e-4f ? 1e-4f : p.z;
            return new Vector3(Screen.width / 2f + p.x / z * f, Screen.height / 2f + p.y / z * f, p.z);
        }
    }

    public static class RectTransformUtility
    {
        /// <summary>For a canvas that covers the screen with its pivot in the middle.</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = screenPoint - rect.sizeDelta * 0.5f;
            return true;
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute() { }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class ContextMenuAttribute : Attribute
    {
        public ContextMenuAttribute(string itemName) { }
    }
}
