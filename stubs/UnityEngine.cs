// Stand-in for the Unity engine's scripting API (UnityEngine, UnityEngine.UI,
// UnityEngine.SceneManagement): only the members that the scripts in src/ call. Not Unity: no
// renderer, no sound output, no editor. Sounds, animations and URLs are only logged. The engine's
// own work (frame loop, physics, scenes) is in Host.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
#pragma warning disable 660, 661
    public class Object
    {
        string _name;
        internal bool dead;
        public string name { get => this is Component c ? c.gameObject.name : _name; set => _name = value; }
        internal static bool Gone(Object o) => o is null || o.dead;
        internal Object Dup() => (Object)MemberwiseClone();
        // As in Unity, a destroyed object equals null.
        public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static void Destroy(Object o) { if (!Gone(o)) Host.doomed.Add(o); }
        /// <summary>
        /// The original is cast to GameObject, so passing a component throws InvalidCastException
        /// here, whereas Unity copies the component's object and returns the copied component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => (T)(Object)Host.Copy((GameObject)(Object)original, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)(Object)Host.Copy((GameObject)(Object)original, position, rotation);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> comps = new();
        internal bool self = true, prefab;
        /// <summary>
        /// Any string is accepted here, while Unity throws when a tag not defined in the project is
        /// set.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            comps.Add(transform);
            Host.objects.Add(this);
        }
        internal bool live => !dead && !prefab && self && (transform.parent is null || transform.parent.gameObject.live);
        internal IEnumerable<GameObject> Kids() => transform.children.SelectMany(t => t.gameObject.Kids()).Prepend(this);
        public bool active { get => live; set => SetActive(value); }
        public void SetActive(bool on)
        {
            bool was = live;
            self = on;
            if (!was && live) Host.Wake(this);
            // Deactivation sends no OnDisable here, unlike Unity.
            if (was && !live) Host.routines.RemoveAll(r => !r.owner.gameObject.live);
        }
        public bool CompareTag(string t) => tag == t;
        public T GetComponent<T>() where T : Component => comps.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            comps.Add(c);
            Host.Added(c);
            return c;
        }
        public T GetComponentInChildren<T>() where T : Component => Kids().Where(g => g.live).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
        public T GetComponentInParent<T>() where T : Component
        {
            for (var t = transform; t != null; t = t.parent)
                if (t.GetComponent<T>() is T c) return c;
            return null;
        }
        /// <summary>
        /// Only whole names match here; Unity also takes a path through the hierarchy, such as a/b.
        /// </summary>
        public static GameObject Find(string name) => Host.objects.FirstOrDefault(g => g.live && g.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => Host.objects.FirstOrDefault(g => g.live && g.tag == tag);
    }

    public class Component : Object
    {
        internal bool awake, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(System.Collections.IEnumerator routine) => Host.Start(this, routine);
        public void StartCoroutine(string methodName) => StartCoroutine((System.Collections.IEnumerator)Host.Call(this, methodName));
        public void StopAllCoroutines() => Host.routines.RemoveAll(r => r.owner == this);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    // World = parent's position + parent's rotation x local position; no scale.
    public class Transform : Component
    {
        internal readonly List<Transform> children = new();
        internal Quaternion localRotation = Quaternion.identity;
        public Vector3 localPosition;
        internal Transform parent { get; private set; }
        public Vector3 position
        {
            get => parent is null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent is null ? value : parent.rotation.inverse * (value + parent.position * -1);
        }
        public Quaternion rotation
        {
            get => parent is null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent is null ? value : parent.rotation.inverse * value;
        }
        public Vector3 eulerAngles { get => rotation.euler; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.euler; set => localRotation = Quaternion.Euler(value); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            var (pos, rot) = (position, rotation);
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
            if (worldPositionStays) (position, rotation) = (pos, rot);
        }
        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            if (relativeTo == Space.Self) localRotation = localRotation * Quaternion.Euler(eulers);
            else rotation = Quaternion.Euler(eulers) * rotation;
        }
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position + point * -1);
            rotation = q * rotation;
        }
        public void Translate(Vector3 translation, Space relativeTo = Space.Self) =>
            position = position + (relativeTo == Space.Self ? rotation * translation : translation);
    }

    public enum Space { World, Self }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 up => new(0, 1);
        public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
        public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new(0, 0, 0);
        public static Vector3 up => new(0, 1, 0);
        public static Vector3 forward => new(0, 0, 1);
        public static Vector3 right => new(1, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
        public Vector3 normalized { get { float m = MathF.Sqrt(x * x + y * y + z * z); return m > 1e-5f ? this * (1 / m) : zero; } }
        public void Scale(Vector3 scale) { x *= scale.x; y *= scale.y; z *= scale.z; }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b + a * -1) * Math.Clamp(t, 0, 1);
    }

    // Euler angles in Unity's order: z, then x, then y.
    public struct Quaternion
    {
        internal float x, y, z, w;
        internal Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        internal static Quaternion identity => new(0, 0, 0, 1);
        internal Quaternion inverse => new(-x, -y, -z, w);
        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            var n = axis.normalized;
            float h = angle * MathF.PI / 360, s = MathF.Sin(h);
            return new(n.x * s, n.y * s, n.z * s, MathF.Cos(h));
        }
        internal static Quaternion Euler(Vector3 e) => AngleAxis(e.y, Vector3.up) * AngleAxis(e.x, Vector3.right) * AngleAxis(e.z, Vector3.forward);
        internal Vector3 euler => new(Deg(MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1))),
            Deg(MathF.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y))), Deg(MathF.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z))));
        static float Deg(float rad) => (rad * 180 / MathF.PI + 360) % 360;
        public static Quaternion operator *(Quaternion a, Quaternion b) => new(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
            a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var r = q * new Quaternion(v.x, v.y, v.z, 0) * q.inverse;
            return new(r.x, r.y, r.z);
        }
    }

    public static class Mathf
    {
        public static float Sign(float f) => f >= 0 ? 1 : -1;
    }

    public static class Random
    {
        static readonly System.Random rng = new();
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
        /// <summary>
        /// max is never returned here, since NextDouble stays below 1, while Unity's float Range
        /// can return max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
    }

    public static class Time
    {
        /// <summary>
        /// Always 0.02 here, whereas Unity's deltaTime is the measured length of the last frame.
        /// </summary>
        public static float deltaTime => Host.Step;
    }

    public static class Physics
    {
        public static Vector3 gravity => new(0, -9.81f, 0);
    }

    public static class Input
    {
        internal static bool down;
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Only the left button (0) can report a press here; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
    }

    public static class Screen
    {
        public static int height { get; set; } = 1920;
    }

    // Kept in Host.PrefsFile, one key=value a line, so the values survive a restart.
    public static class PlayerPrefs
    {
        static Dictionary<string, int> keys;
        static string from;
        static Dictionary<string, int> Keys()
        {
            if (from != Host.PrefsFile)
            {
                from = Host.PrefsFile;
                keys = File.Exists(from) ? File.ReadLines(from).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new();
            }
            return keys;
        }
        public static int GetInt(string key) => Keys().GetValueOrDefault(key);
        /// <summary>
        /// Each SetInt rewrites the whole file at once, whereas Unity writes PlayerPrefs to disk on
        /// Save or on quitting.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Keys()[key] = value;
            File.WriteAllLines(from, keys.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Host.Log.Add(message?.ToString());
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static string identifier { get; set; } = "";
        public static void OpenURL(string url) => Debug.Log("open URL " + url);
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class Animation : Behaviour
    {
        public void Play(string animation) => Debug.Log(gameObject.name + " plays animation " + animation);
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void Play() => Debug.Log("play " + clip?.name);
        public void Stop() => Debug.Log("stop " + clip?.name);
        public void PlayOneShot(AudioClip clip) => Debug.Log("play " + clip?.name);
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public int sortingOrder;
    }

    // Alive while not stopped and, unless it loops, its duration has not run out.
    public class ParticleSystem : Component
    {
        public bool loop;
        public float duration = 1;
        float begun;
        bool stopped;
        void OnEnable() => (begun, stopped) = (Host.time, false);
        IEnumerable<ParticleSystem> With(bool children) =>
            children ? gameObject.Kids().Select(g => g.GetComponent<ParticleSystem>()).Where(p => p != null) : new[] { this };
        public bool IsAlive(bool withChildren) => With(withChildren).Any(p => !p.stopped && (p.loop || Host.time - p.begun < p.duration));
        public void Stop(bool withChildren) { foreach (var p in With(withChildren)) p.stopped = true; }
    }

    public enum RigidbodyConstraints2D { None = 0, FreezeAll = 7 }

    // Mass 1.
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public RigidbodyConstraints2D constraints;
        public void AddForce(Vector2 force) => velocity = new(velocity.x + force.x * Host.Step, velocity.y + force.y * Host.Step);
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public RequireComponent(Type requiredComponent) { } }
    public class SerializeField : Attribute { }
    public class Header : Attribute { public Header(string header) { } }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text; }
    public class Image : Behaviour { public Sprite sprite; }
}

namespace UnityEngine.SceneManagement
{
    // Imported by the scripts; nothing in it is called.
    public static class SceneManager { }
}
