// Stand-in for the Unity engine (UnityEngine), which cannot run here: only the members that the
// game's scripts call, plus Engine, through which a host builds the scene and runs its frames.
// Components are created without art or rendering; every GameObject carries a RectTransform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        /// <summary>
        /// A destroyed object equals null here as in Unity, but two distinct destroyed objects also
        /// compare equal here, whereas Unity tells them apart by instance.
        /// </summary>
        public static bool operator ==(Object x, Object y) { return Alive(x) || Alive(y) ? ReferenceEquals(x, y) : true; }
        public static bool operator !=(Object x, Object y) { return !(x == y); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>Deferred to the end of the current frame, as in Unity.</summary>
        public static void Destroy(Object obj) { Engine.pendingDestroys.Add((GameObject)obj); }

        /// <summary>
        /// Copies the object and its children; public component fields that point inside the
        /// original point at the copy's parts.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var map = new Dictionary<object, object>();
            Engine.suspend++;
            GameObject copy = Engine.Copy(original, map);
            // Only public instance fields of non-Transform components reach the copy; Unity also
            // copies serialized private fields.
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                foreach (FieldInfo f in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                    f.SetValue(pair.Value, Engine.Remap(f.GetValue(pair.Key), map));
            copy.transform.SetParent(parent);
            Engine.suspend--;
            Engine.Activate(copy);
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool prefab;
        internal bool inScene { get { return transform.parent == null ? !prefab : transform.parent.gameObject.inScene; } }
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here, where Unity's new GameObject gets a plain
            // Transform.
            AddComponent<RectTransform>();
            Engine.roots.Add(this);
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.owner = this;
            components.Add(c);
            if (Engine.suspend == 0 && inScene && activeInHierarchy) Engine.Activate(this);
            return c;
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (Engine.suspend > 0 || !inScene) return;
            if (!was && activeInHierarchy) Engine.Activate(this);
            if (was && !activeInHierarchy) Engine.Deactivate(this);
        }

        /// <summary>Active objects only; "a/b" names b under a.</summary>
        public static GameObject Find(string name) { return Engine.Find(name, false); }
    }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public T GetComponent<T>() { return owner.GetComponent<T>(); }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, enabledNow, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(c);
            Engine.Step(c);
            return c;
        }

        public void StopCoroutine(Coroutine routine) { Engine.coroutines.Remove(routine); }

        internal void Send(string message)
        {
            for (Type t = GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                if (m != null) { m.Invoke(this, null); return; }
            }
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        /// <summary>
        /// Reparenting sends no OnEnable or OnDisable here, even when it changes activeInHierarchy,
        /// unlike Unity.
        /// </summary>
        public void SetParent(Transform p)
        {
            if (parent != null) parent.children.Remove(this); else Engine.roots.Remove(gameObject);
            parent = p;
            if (p != null) p.children.Add(this); else Engine.roots.Add(gameObject);
        }
    }

    public class RectTransform : Transform { }

    public class Camera : Behaviour { public float orthographicSize = 5; }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Plays nothing; it only logs "AudioSource &lt;name&gt; Play".
        /// </summary>
        public void Play() { Debug.Log("AudioSource " + gameObject.name + " Play"); }
    }

    public class Sprite : Object { public Sprite(string name) { this.name = name; } }

    public class YieldInstruction { }
    public class Coroutine : YieldInstruction { internal MonoBehaviour owner; internal IEnumerator routine; internal long wakeAt; }
    public class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

    /// <summary>
    /// Empty here, unlike Unity's Random, which has members such as Range.
    /// </summary>
    public static class Random { }

    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;
        /// <summary>
        /// Takes effect at once here; Unity applies the change after the current frame.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }

    public struct Vector2 { public float x, y; public Vector2(float x, float y) { this.x = x; this.y = y; } }
    public struct Vector3 { public float x, y, z; public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; } }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        /// <summary>
        /// Gives "#RRGGBB" without alpha, e.g. (1, 0.5, 0, 1) gives "#FF8000"; Unity's
        /// Color.ToString gives an RGBA(...) text.
        /// </summary>
        public override string ToString() { return string.Format("#{0:X2}{1:X2}{2:X2}", (int)Math.Round(r * 255), (int)Math.Round(g * 255), (int)Math.Round(b * 255)); }
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
    }

    public class Logger
    {
        public void Log(object message) { Console.WriteLine(message); }
        public void Log(string tag, object message) { Console.WriteLine(tag + ": " + message); }
    }

    public static class Debug
    {
        public static readonly Logger unityLogger = new Logger();
        public static void Log(object message) { unityLogger.Log(message); }
    }

    /// <summary>
    /// Not in Unity: the engine's own part, for a host. Build runs the scene's Awake and OnEnable
    /// once all its objects are made, Frame runs one frame, Clear forgets the scene.
    /// </summary>
    public static class Engine
    {
        public const int FrameMilliseconds = 100;
        internal static List<GameObject> roots = new List<GameObject>();
        internal static List<GameObject> pendingDestroys = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static int suspend;
        static long now;

        public static IEnumerable<GameObject> Roots { get { return roots.ToList(); } }

        public static void Build(Action build)
        {
            suspend++;
            build();
            suspend--;
            for (int i = 0; i < roots.Count; i++) Activate(roots[i]);
        }

        /// <summary>Takes an object out of the scene, as a prefab asset is.</summary>
        public static GameObject Prefab(GameObject go) { go.prefab = true; roots.Remove(go); return go; }

        public static GameObject Find(string path, bool includeInactive)
        {
            string[] names = path.Split('/');
            return roots.ToList().SelectMany(Tree).FirstOrDefault(g => (includeInactive || g.activeInHierarchy) && Matches(g.transform, names, names.Length - 1));
        }

        static bool Matches(Transform t, string[] names, int i)
        {
            if (t == null || t.gameObject.name != names[i]) return false;
            return i == 0 || Matches(t.parent, names, i - 1);
        }

        internal static IEnumerable<GameObject> Tree(GameObject g)
        {
            return new[] { g }.Concat(g.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));
        }

        static IEnumerable<MonoBehaviour> Behaviours(GameObject g, bool activeOnly)
        {
            return Tree(g).Where(o => !activeOnly || o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        internal static void Activate(GameObject g)
        {
            if (!g.inScene || !g.activeInHierarchy) return;
            foreach (MonoBehaviour b in Behaviours(g, true))
            {
                if (!b.awoken) { b.awoken = true; b.Send("Awake"); }
                if (!b.enabledNow && b.gameObject.activeInHierarchy) { b.enabledNow = true; b.Send("OnEnable"); }
            }
        }

        internal static void Deactivate(GameObject g)
        {
            foreach (MonoBehaviour b in Behaviours(g, false).Where(b => b.enabledNow))
            {
                b.enabledNow = false;
                b.Send("OnDisable");
            }
        }

        /// <summary>Start where due, Update, the coroutines whose time has come, then pending destroys.</summary>
        public static void Frame()
        {
            now += FrameMilliseconds;
            List<MonoBehaviour> live = roots.ToList().SelectMany(r => Behaviours(r, true)).Where(b => b.enabledNow).ToList();
            foreach (MonoBehaviour b in live.Where(b => !b.started)) { b.started = true; b.Send("Start"); }
            foreach (MonoBehaviour b in live) b.Send("Update");
            foreach (Coroutine c in coroutines.ToList())
                if (!c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
                else if (c.wakeAt <= now) Step(c);
            foreach (GameObject g in pendingDestroys.ToList())
            {
                Deactivate(g);
                foreach (MonoBehaviour b in Behaviours(g, false).Where(b => b.awoken)) b.Send("OnDestroy");
                g.transform.SetParent(null);
                roots.Remove(g);
                MarkDestroyed(g);
            }
            pendingDestroys.Clear();
        }

        static void MarkDestroyed(GameObject g)
        {
            foreach (GameObject o in Tree(g)) { o.destroyed = true; o.components.ForEach(c => c.destroyed = true); }
        }

        internal static void Step(Coroutine c)
        {
            if (!c.routine.MoveNext()) { coroutines.Remove(c); return; }
            var wait = c.routine.Current as WaitForSeconds;
            // Any other yield, including a Coroutine, resumes next frame here, whereas Unity waits
            // for a yielded Coroutine to finish. WaitForSeconds counts the 100 ms frame clock:
            // 0.15 s gives now+150, so it resumes two frames later.
            c.wakeAt = now + (wait == null ? 1 : (long)Math.Round(wait.seconds * 1000));
        }

        /// <summary>Forgets every object of the scene, as loading another scene would.</summary>
        public static void Clear()
        {
            roots.ForEach(MarkDestroyed);
            roots.Clear();
            pendingDestroys.Clear();
            coroutines.Clear();
        }

        internal static GameObject Copy(GameObject original, Dictionary<object, object> map)
        {
            // The copy keeps the original's name; Unity appends "(Clone)".
            var copy = new GameObject(original.name);
            copy.SetActive(original.activeSelf);
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component c in original.components.Skip(1))
            {
                var n = (Component)Activator.CreateInstance(c.GetType());
                n.owner = copy;
                copy.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in original.transform.children)
                Copy(child.gameObject, map).transform.SetParent(copy.transform);
            return copy;
        }

        internal static object Remap(object value, Dictionary<object, object> map)
        {
            var array = value as Array;
            if (array != null && value is Object[])
            {
                var result = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) result.SetValue(Remap(array.GetValue(i), map), i);
                return result;
            }
            return value != null && map.ContainsKey(value) ? map[value] : value;
        }
    }
}
