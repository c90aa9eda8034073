// Stand-in for the Unity engine's host side: scenes built in code, prefabs, the frame loop with its
// messages and coroutines, taps, plain 2D circle physics, and the file behind PlayerPrefs. Not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public const float Step = 0.02f;
        public static string PrefsFile = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        public static readonly List<string> Log = new();
        internal static readonly List<GameObject> objects = new();
        internal static readonly List<Object> doomed = new();
        internal static readonly List<Routine> routines = new();
        static readonly HashSet<(Collider2D, Collider2D)> touching = new();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new();
        static List<Component> loading;
        static int frame;
        internal static float time => frame * Step;

        internal class Routine { public MonoBehaviour owner; public IEnumerator it; public float at; }

        /// <summary>Builds a scene: fields are set first, Awake and OnEnable run after, as loading does.</summary>
        public static T Load<T>(Func<T> build)
        {
            var outer = loading;
            loading = new();
            var made = build();
            var list = loading;
            loading = outer;
            foreach (var c in list) Added(c);
            return made;
        }

        /// <summary>Keeps an object out of the scene: no messages, no physics; an original for Instantiate.</summary>
        public static GameObject Prefab(GameObject g) { g.prefab = true; return g; }

        /// <summary>Sets a field as the editor's serializer would, private ones too.</summary>
        public static void Set(object target, string field, object value) =>
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

        /// <summary>A tap at a screen point, seen by the next frame.</summary>
        public static void Tap(float x, float y) => (Input.down, Input.mousePosition) = (true, new Vector3(x, y));

        /// <summary>Clears the scene, as a scene change does.</summary>
        public static void Clear()
        {
            foreach (var g in objects.Where(g => g.transform.parent is null).ToList()) Kill(g);
            (Input.down, loading) = (false, null);
            doomed.Clear();
            touching.Clear();
            Log.Clear();
        }

        public static void Run(float seconds)
        {
            for (int n = (int)MathF.Round(seconds / Step); n > 0; n--) Frame();
        }

        public static void Frame()
        {
            frame++;
            var all = objects.Where(g => g.live).SelectMany(g => g.comps).ToList();
            foreach (var c in all)
                if (!c.started && Runs(c)) { c.started = true; Call(c, "Start"); }
            // FixedUpdate runs exactly once per frame, followed by one physics step of Step
            // seconds, unlike Unity, which runs its fixed steps on their own timer, zero or more
            // times per frame.
            Each(all, "FixedUpdate");
            Physics();
            Each(all, "Update");
            foreach (var r in routines.ToList())
                if (routines.Contains(r) && r.at <= time + 1e-4f) Resume(r);
            Each(all, "LateUpdate");
            Input.down = false;
            foreach (var o in doomed.ToList()) Kill(o);
            doomed.Clear();
        }

        static void Each(List<Component> all, string message)
        {
            foreach (var c in all)
                if (Runs(c)) Call(c, message);
        }

        static bool Runs(Component c) => !c.dead && c.gameObject.live && (c is not Behaviour b || b.enabled);

        /// <summary>Sends a message by name, private methods too; nothing when the script has none.</summary>
        internal static object Call(Component c, string message, params object[] args)
        {
            var key = (c.GetType(), message);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return m?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static void Added(Component c)
        {
            if (loading != null) loading.Add(c);
            else if (c.gameObject.live) Enable(c);
        }

        internal static void Wake(GameObject g)
        {
            if (loading != null) return;
            foreach (var c in g.Kids().Where(k => k.live).SelectMany(k => k.comps).ToList()) Enable(c);
        }

        static void Enable(Component c)
        {
            if (!c.awake) { c.awake = true; Call(c, "Awake"); }
            if (c is not Behaviour b || b.enabled) Call(c, "OnEnable");
        }

        internal static void Start(MonoBehaviour owner, IEnumerator it)
        {
            var r = new Routine { owner = owner, it = it };
            routines.Add(r);
            Resume(r);
        }

        static void Resume(Routine r)
        {
            if (!r.it.MoveNext()) routines.Remove(r);
            else r.at = time + (r.it.Current is WaitForSeconds w ? w.seconds : Step);
        }

        /// <summary>
        /// Destroyed objects get no OnDisable or OnDestroy here, which Unity sends before removing
        /// them.
        /// </summary>
        static void Kill(Object o)
        {
            if (o is Component c) { c.dead = true; c.gameObject.comps.Remove(c); }
            else if (o is GameObject g)
            {
                g.transform.parent?.children.Remove(g.transform);
                foreach (var k in g.Kids().ToList())
                {
                    k.dead = true;
                    k.comps.ForEach(x => x.dead = true);
                    objects.Remove(k);
                }
            }
            routines.RemoveAll(r => r.owner.dead);
        }

        /// <summary>Instantiate: the object, its children and components with their field values,
        /// references into the copied hierarchy pointing at the copy.</summary>
        internal static GameObject Copy(GameObject original, Vector3? position, Quaternion? rotation)
        {
            var map = new Dictionary<Object, Object>();
            var outer = loading;
            loading = new();
            var root = Clone(original, null, map);
            foreach (var c in root.Kids().SelectMany(g => g.comps))
                for (var t = c.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object v && map.TryGetValue(v, out var copy)) f.SetValue(c, copy);
            if (position != null) root.transform.position = position.Value;
            if (rotation != null) root.transform.rotation = rotation.Value;
            var list = loading;
            loading = outer;
            foreach (var c in list) Added(c);
            return root;
        }

        static GameObject Clone(GameObject o, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(parent is null ? o.name + "(Clone)" : o.name) { tag = o.tag, self = o.self };
            g.transform.SetParent(parent, false);
            (g.transform.localPosition, g.transform.localRotation) = (o.transform.localPosition, o.transform.localRotation);
            (map[o], map[o.transform]) = (g, g.transform);
            foreach (var c in o.comps.Skip(1))
            {
                // Fields are copied shallowly, so the original and the copy share arrays and
                // lists, and references held inside them are not redirected; Unity's Instantiate
                // gives the copy its own serialized arrays.
                var k = (Component)c.Dup();
                (k.awake, k.started) = (false, false);
                g.comps.Add(k);
                map[c] = k;
                loading.Add(k);
            }
            foreach (var t in o.transform.children.ToList()) Clone(t.gameObject, g.transform, map);
            return g;
        }

        // Plain 2D physics: bodies fall and move by their velocity; circles that start to overlap
        // (one with a body) send OnTriggerEnter2D if either is a trigger, else OnCollisionEnter2D.
        static void Physics()
        {
            var live = objects.Where(g => g.live).ToList();
            foreach (var b in live.Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null))
                if (b.constraints != RigidbodyConstraints2D.FreezeAll)
                {
                    b.velocity.y += UnityEngine.Physics.gravity.y * b.gravityScale * Step;
                    b.transform.position = b.transform.position + (Vector3)b.velocity * Step;
                }
            var circles = live.SelectMany(g => g.comps.OfType<CircleCollider2D>()).Where(c => c.enabled).ToList();
            touching.RemoveWhere(p => p.Item1.dead || p.Item2.dead);
            for (int i = 0; i < circles.Count; i++)
                for (int j = i + 1; j < circles.Count; j++)
                {
                    var (a, b) = (circles[i], circles[j]);
                    var d = a.transform.position + b.transform.position * -1;
                    bool hit = (a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null)
                        && d.x * d.x + d.y * d.y < (a.radius + b.radius) * (a.radius + b.radius);
                    if (!hit) touching.Remove((a, b));
                    else if (touching.Add((a, b)))
                    {
                        bool trigger = a.isTrigger || b.isTrigger;
                        foreach (var (me, other) in new[] { (a, b), (b, a) })
                            foreach (var s in me.gameObject.comps.ToList())
                                if (trigger) Call(s, "OnTriggerEnter2D", other);
                                else Call(s, "OnCollisionEnter2D", new Collision2D { gameObject = other.gameObject });
                    }
                }
        }
    }
}
