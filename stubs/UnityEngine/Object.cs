// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): the life cycle and null rules of the engine, with nothing drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return o is Object other ? this == other : o == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        /// <summary>
        /// Destroys at once, so the object compares equal to null right after the call, unlike
        /// Unity, which waits until the end of the frame; OnDestroy is never sent in this stub,
        /// while Unity sends it.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (IsNull(obj)) return;
            if (obj is GameObject go) go.DestroyHierarchy();
            else if (obj is Component c) c.DestroyComponent();
            else obj.destroyed = true;
        }
        public static void DestroyObject(Object obj) { Destroy(obj); }
        /// <summary>
        /// Does nothing; LoadScene here destroys nothing on its own, and Engine.Quit destroys this
        /// object with every other root.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj) { }

        /// <summary>A fresh copy of a prefab's hierarchy and components; the copy wakes, the prefab never does.</summary>
        public static Object Instantiate(Object original)
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = source.CloneInto(null, map);
            foreach (Component c in copy.AllComponents()) c.RemapReferences(map);
            copy.name = source.name + "(Clone)";
            Engine.Wake(copy);
            return original is GameObject ? copy : map[original];
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isPrefab;
        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy { get { return !destroyed && !isPrefab && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is accepted, unlike Unity, which rejects a tag not defined in the project.
        /// </summary>
        public string tag { get; set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.Attach(this);
            components.Add(transform);
            Engine.roots.Add(this);
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            Engine.ActiveChanged(this, was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.name = name;
            c.Attach(this);
            components.Add(c);
            if (activeInHierarchy && !Engine.building) Engine.WakeComponent(c);
            return c;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }

        /// <summary>
        /// A message no behaviour here answers is silently ignored, while Unity's default
        /// SendMessage logs an error for it.
        /// </summary>
        public void SendMessage(string methodName, object value = null) { foreach (var c in components.ToArray()) if (c is MonoBehaviour mb) Engine.Send(mb, methodName, value); }

        internal IEnumerable<GameObject> Hierarchy()
        {
            yield return this;
            foreach (Transform child in transform.children.ToArray())
                foreach (GameObject go in child.gameObject.Hierarchy()) yield return go;
        }
        internal IEnumerable<Component> AllComponents() { return Hierarchy().SelectMany(go => go.components.ToArray()); }

        internal void DestroyHierarchy()
        {
            bool was = activeInHierarchy;
            if (was) Engine.Deactivate(this);
            foreach (GameObject go in Hierarchy().ToList())
            {
                foreach (Component c in go.components) { c.destroyed = true; Engine.StopCoroutines(c); }
                go.destroyed = true;
            }
            if (transform.parent != null) transform.parent.children.Remove(transform);
            Engine.roots.Remove(this);
        }

        internal GameObject CloneInto(Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name);
            map[this] = copy;
            map[transform] = copy.transform;
            copy.activeSelf = activeSelf;
            copy.tag = tag;
            copy.transform.CopyFrom(transform);
            if (parent != null) copy.transform.SetParentSilently(parent);
            foreach (Component c in components)
            {
                if (c is Transform || c.destroyed) continue;
                Component cc = c.CloneFor(copy);
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in transform.children) child.gameObject.CloneInto(copy.transform, map);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; private set; }
        public Transform transform { get { return gameObject.transform; } }

        internal void Attach(GameObject go) { gameObject = go; }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T[] GetComponentsInChildren<T>() { return gameObject.Hierarchy().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray(); }
        public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }

        internal virtual void DestroyComponent()
        {
            if (this is MonoBehaviour mb && mb.enabled && gameObject.activeInHierarchy && mb.awoken) Engine.Send(mb, "OnDisable");
            destroyed = true;
            Engine.StopCoroutines(this);
            gameObject.components.Remove(this);
        }

        /// <summary>
        /// Instantiate copies every instance field found here, private and non-serialized ones too,
        /// and clones arrays and other ICloneable values shallowly, unlike Unity, which copies only
        /// serialized fields and deep-copies serializable classes.
        /// </summary>
        static IEnumerable<FieldInfo> CopiedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (t != typeof(Behaviour) && t != typeof(MonoBehaviour) || f.Name.Contains("enabled"))
                        yield return f;
        }
        internal Component CloneFor(GameObject go)
        {
            var c = (Component)Activator.CreateInstance(GetType(), true);
            foreach (FieldInfo f in CopiedFields(GetType())) f.SetValue(c, CopyValue(f.GetValue(this)));
            c.name = go.name;
            c.Attach(go);
            return c;
        }
        static object CopyValue(object v)
        {
            if (v is ICloneable cl && !(v is string)) return cl.Clone();
            return v;
        }
        internal void RemapReferences(Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in CopiedFields(GetType()))
                if (f.GetValue(this) is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(this, mapped);
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour mb && mb.awoken && gameObject.activeInHierarchy) Engine.Send(mb, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled { get { return isEnabled && !destroyed && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, null), methodName);
        }
        public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, methodName); }
        public void StopAllCoroutines() { Engine.StopCoroutines(this); }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 localEulerAngles { get; set; }
        /// <summary>
        /// Always the local rotation, even under a rotated parent; Unity's eulerAngles is the world
        /// rotation.
        /// </summary>
        public Vector3 eulerAngles { get { return localEulerAngles; } set { localEulerAngles = value; } }

        public Transform parent
        {
            get { return parentTransform; }
            // Keeps localPosition, where Unity's parent setter keeps the world position and
            // changes the local one.
            set
            {
                bool was = gameObject.activeInHierarchy;
                SetParentSilently(value);
                Engine.ActiveChanged(gameObject, was);
            }
        }
        internal void SetParentSilently(Transform value)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            else Engine.roots.Remove(gameObject);
            parentTransform = value;
            if (value != null) value.children.Add(this);
            else Engine.roots.Add(gameObject);
        }
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.gameObject.name == part);
                if (t == null) return null;
            }
            return t;
        }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        internal void CopyFrom(Transform t) { localPosition = t.localPosition; localScale = t.localScale; localEulerAngles = t.localEulerAngles; }
        /// <summary>
        /// Does nothing, where Unity refuses to destroy a Transform and logs an error.
        /// </summary>
        internal override void DestroyComponent() { }
    }

    /// <summary>A running coroutine, and what it waits for.</summary>
    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitFor;
        internal float waitUntil;
        internal int waitFrame;
        internal bool finished;
    }
    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
}
