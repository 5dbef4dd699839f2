// Stand-in for the Unity engine (not Unity's code): objects, the transform hierarchy, behaviours and
// the frame loop that the game's scripts run in. Host is the host program's part: it runs one frame at
// a time and takes the touches of the next frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; } = "";

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) =>
            (a is null || a.destroyed) ? (b is null || b.destroyed) : (!(b is null) && !b.destroyed && ReferenceEquals(a, b));
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>The object is destroyed at the end of the frame.</summary>
        public static void Destroy(Object o)
        {
            // Only a GameObject is destroyed in this stub and destroying a component does nothing,
            // whereas Unity removes that component.
            if (o is GameObject go) Host.pendingDestroy.Add(go);
        }

        public static void DestroyImmediate(Object o)
        {
            if (o is GameObject go) go.DestroyNow();
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            // Only a GameObject can be copied here; any other original makes the cast throw. Unity
            // instead copies a component's whole GameObject and returns the copy's component.
            GameObject copy = Clone((GameObject)(Object)original);
            copy.transform.SetParent(parent, false);
            return (T)(Object)copy;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject copy = Clone((GameObject)(Object)original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return (T)(Object)copy;
        }

        /// <summary>
        /// Copies a hierarchy as Unity does: new objects and components, public fields copied, lists,
        /// arrays and [Serializable] objects copied anew, references into the copied hierarchy re-pointed.
        /// </summary>
        static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Key is Transform || pair.Key is GameObject) continue;
                foreach (FieldInfo f in Serialized(pair.Key.GetType()))
                    f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), f.FieldType, map));
            }
            return copy;
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            Transform st = src.transform;
            var go = new GameObject(src.name, st is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            go.tag = src.tag;
            go.activeSelf = src.activeSelf;
            Transform t = go.transform;
            map[src] = go;
            map[st] = t;
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            if (st is RectTransform sr) ((RectTransform)t).sizeDelta = sr.sizeDelta;
            if (parent != null) t.SetParent(parent, false);
            foreach (Component c in src.components.Skip(1))
                map[c] = go.Add(c.GetType(), false);
            foreach (Transform child in st.children.ToArray())
                CloneTree(child.gameObject, t, map);
            return go;
        }

        /// <summary>
        /// Only public, non-readonly fields are copied and filled here. Unity also serializes
        /// private fields marked [SerializeField].
        /// </summary>
        static IEnumerable<FieldInfo> Serialized(Type type) =>
            type.GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => !f.IsInitOnly);

        static bool IsSerializableClass(Type t) =>
            t.IsClass && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false);

        static object Remap(object value, Type type, Dictionary<Object, Object> map)
        {
            if (value is Object o) return o is not null && map.TryGetValue(o, out Object m) ? m : o;
            if (value is Array a)
            {
                Array n = Array.CreateInstance(type.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(Remap(a.GetValue(i), type.GetElementType(), map), i);
                return n;
            }
            if (value is IList l && type.IsGenericType)
            {
                var n = (IList)Activator.CreateInstance(type);
                foreach (object e in l) n.Add(Remap(e, type.GetGenericArguments()[0], map));
                return n;
            }
            if (value != null && IsSerializableClass(value.GetType()))
            {
                object n = Activator.CreateInstance(value.GetType(), true);
                foreach (FieldInfo f in Serialized(value.GetType())) f.SetValue(n, Remap(f.GetValue(value), f.FieldType, map));
                return n;
            }
            return value;
        }

        /// <summary>No public list, array or [Serializable] field is left null, as a loaded scene has them.</summary>
        internal static void FillSerialized(object o)
        {
            foreach (FieldInfo f in Serialized(o.GetType()))
            {
                if (f.GetValue(o) != null) continue;
                Type t = f.FieldType;
                if (t.IsArray) f.SetValue(o, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && typeof(IList).IsAssignableFrom(t)) f.SetValue(o, Activator.CreateInstance(t));
                else if (IsSerializableClass(t))
                {
                    object n = Activator.CreateInstance(t, true);
                    FillSerialized(n);
                    f.SetValue(o, n);
                }
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        /// <summary>
        /// Any string is accepted as a tag in this stub, whereas Unity throws when a tag is not
        /// defined in the project's tag list.
        /// </summary>
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public Transform transform => (Transform)components[0];

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (!t.gameObject.activeSelf) return false;
                return true;
            }
        }

        public GameObject(string name = "GameObject", params Type[] components)
        {
            this.name = name;
            Host.objects.Add(this);
            Add(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform), false);
            foreach (Type c in components.Where(c => c != typeof(RectTransform))) Add(c, true);
        }

        /// <summary>
        /// Only the flag changes in this stub. Unity also calls OnEnable or OnDisable on the
        /// object's behaviours.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component => (T)Add(typeof(T), true);

        internal Component Add(Type type, bool fill)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            if (fill) FillSerialized(c);
            // No Awake or OnEnable is called here. Unity calls them as the component is added to
            // an active object.
            if (c is MonoBehaviour b) Host.behaviours.Add(b);
            return c;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components)
                if (c is T found) return found;
            return null;
        }

        internal void DestroyNow()
        {
            if (destroyed) return;
            foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyNow();
            destroyed = true;
            foreach (Component c in components) c.destroyed = true;
            transform.SetParent(null, true);
            Host.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;

        /// <summary>
        /// These are fields in this stub, so a single component can be written in place
        /// (localPosition.y = v). In Unity they are properties and such a write does not compile.
        /// </summary>
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => _parent; set => SetParent(value, true); }
        public int childCount => children.Count;
        public Transform GetChild(int i) => children[i];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            _parent?.children.Remove(this);
            _parent = p;
            p?.children.Add(this);
            if (!worldPositionStays) return;
            position = pos;
            rotation = rot;
            Vector3 ps = p == null ? Vector3.one : p.lossyScale;
            localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
        }

        public void SetSiblingIndex(int i)
        {
            if (_parent == null) return;
            _parent.children.Remove(this);
            _parent.children.Insert(Math.Clamp(i, 0, _parent.children.Count), this);
        }

        static float Div(float a, float b) => Math.Abs(b) < 1e-6f ? 0 : a / b;

        Vector3 ToParent(Vector3 p) => localPosition + localRotation * Vector3.Scale(localScale, p);

        Vector3 FromParent(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(localRotation) * (p - localPosition);
            return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
        }

        Vector3 TransformPoint(Vector3 p) => _parent == null ? ToParent(p) : _parent.TransformPoint(ToParent(p));
        Vector3 InverseTransformPoint(Vector3 p) => FromParent(_parent == null ? p : _parent.InverseTransformPoint(p));

        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.TransformPoint(localPosition);
            set => localPosition = _parent == null ? value : _parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => _parent == null ? localRotation : _parent.rotation * localRotation;
            set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }

        public Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;

        public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }
        public void Translate(Vector3 translation) { position = position + rotation * translation; }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Rect rect => new Rect(sizeDelta.x, sizeDelta.y);
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        internal readonly List<(string method, float time)> invokes = new List<(string, float)>();

        public void Invoke(string methodName, float time) { invokes.Add((methodName, Time.time + time)); }
        public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.method == methodName); }

        internal void Call(string method)
        {
            for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null) { m.Invoke(this, null); return; }
            }
        }
    }

    /// <summary>
    /// The host's part: runs frames (time, Starts, Updates, due Invokes, end-of-frame destroys) and
    /// delivers the player's touch to the next frame.
    /// </summary>
    public static class Host
    {
        public const float FrameTime = 1f / 60f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<GameObject> pendingDestroy = new List<GameObject>();

        /// <summary>Every object alive now, in creation order.</summary>
        public static IEnumerable<GameObject> Objects => objects.ToArray();

        /// <summary>The next frame gets a touch that begins.</summary>
        public static void Touch() { Input.touches.Add(new Touch { phase = TouchPhase.Began }); }

        public static void Frame()
        {
            Time.deltaTime = FrameTime;
            Time.time += FrameTime;
            behaviours.RemoveAll(b => b.destroyed);
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.destroyed || b.started || !b.gameObject.activeInHierarchy) continue;
                b.started = true;
                b.Call("Start");
            }
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (!b.destroyed && b.started && b.gameObject.activeInHierarchy) b.Call("Update");
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                foreach (var i in b.invokes.Where(i => i.time <= Time.time).ToArray())
                {
                    if (b.destroyed) break;
                    b.invokes.Remove(i);
                    b.Call(i.method);
                }
            }
            foreach (GameObject go in pendingDestroy.ToArray()) go.DestroyNow();
            pendingDestroy.Clear();
            Input.touches.Clear();
        }

        /// <summary>Plays the given seconds of frames.</summary>
        public static void Play(float seconds)
        {
            for (int n = (int)Math.Round(seconds / FrameTime); n > 0; n--) Frame();
        }

        /// <summary>Empties the scene and sets the clock back, as a new start of the program.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) go.DestroyNow();
            behaviours.Clear();
            pendingDestroy.Clear();
            Input.touches.Clear();
            Time.time = 0;
        }
    }
}
