// Stand-in for the engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform and RectTransform. Objects live in the loaded scene's registry (see Runtime).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// GameObjects keep their components in a list and Transforms keep parent and child links;
    /// Instantiate copies a hierarchy, records each original-to-copy pair in a map to rewire
    /// references, then registers and wakes the copy through Runtime.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The required type is ignored, so AddComponent adds nothing with it here, unlike Unity,
        /// which adds the required components.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal virtual bool IsAlive { get { return !destroyed; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || !o.IsAlive; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name; }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        public static Object Instantiate(Object original)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // Objects other than GameObjects and components come back uncopied here, unlike Unity,
            // which clones them.
            if (source == null) return original;
            var map = new Dictionary<Object, Object>();
            GameObject copy = source.CloneInto(null, map);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = source.transform.position;
            foreach (Object o in map.Values) Runtime.RemapReferences(o as Component, map);
            Runtime.Register(copy);
            Runtime.Wake(copy);
            return original is Component ? map[original] : copy;
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Runtime.ScheduleDestroy(obj, t); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keptOnLoad = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return Runtime.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        internal Object ShallowCopy() { return (Object)MemberwiseClone(); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool keptOnLoad;
        internal bool inScene;
        internal bool awoken;
        Transform transformComponent;

        /// <summary>
        /// Any tag is accepted here, unlike Unity, which rejects tags not defined in the project.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transformComponent = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transformComponent);
            foreach (Type t in types.Where(t => t != typeof(RectTransform) && t != typeof(Transform))) AddComponent(t);
            Runtime.Register(this);
        }

        public Transform transform { get { return transformComponent; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfFlag; } }
        public bool activeInHierarchy
        {
            get { return activeSelfFlag && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            bool was = activeInHierarchy;
            // Turning an object off sends nothing here, unlike Unity, which sends OnDisable to its
            // enabled behaviours.
            activeSelfFlag = value;
            if (!was && activeInHierarchy) Runtime.Wake(this);
        }

        void Attach(Component c)
        {
            c.owner = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            Attach(c);
            if (inScene && activeInHierarchy && awoken) Runtime.WakeComponent(c);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(this, found);
            return found.ToArray();
        }
        static void Collect<T>(GameObject go, List<T> found)
        {
            if (!go.activeInHierarchy) return;
            found.AddRange(go.components.OfType<T>());
            foreach (Transform child in go.transform) Collect(child.gameObject, found);
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }
        public T[] GetComponentsInParent<T>()
        {
            var found = new List<T>();
            for (Transform t = transform; t != null; t = t.parent) found.AddRange(t.gameObject.components.OfType<T>());
            return found.ToArray();
        }

        /// <summary>Active objects of the loaded scene (and those kept across loads) only.</summary>
        public static GameObject Find(string name)
        {
            return Runtime.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Runtime.SceneObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }

        internal GameObject CloneInto(Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name, transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            Runtime.Unregister(copy);
            copy.tag = tag;
            copy.activeSelfFlag = activeSelfFlag;
            map[this] = copy;
            map[transform] = copy.transform;
            transform.CopyTo(copy.transform);
            foreach (Component c in components.Where(c => !(c is Transform)))
            {
                Component cc = (Component)c.ShallowCopy();
                cc.OnCloned();
                copy.Attach(cc);
                map[c] = cc;
            }
            if (parent != null) copy.transform.SetParentRaw(parent);
            foreach (Transform child in transform) child.gameObject.CloneInto(copy.transform, map);
            return copy;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        internal bool awoken, started;

        internal override bool IsAlive { get { return !destroyed && owner != null && !owner.destroyed; } }
        internal virtual void OnCloned() { awoken = false; started = false; }

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
        public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
        public T[] GetComponentsInParent<T>() { return owner.GetComponentsInParent<T>(); }
    }

    public class Behaviour : Component
    {
        bool enabledFlag = true;
        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                bool was = enabledFlag;
                // Turning this off sends no OnDisable here, unlike Unity.
                enabledFlag = value;
                if (!was && value && awoken && gameObject.activeInHierarchy) Runtime.Send(this, "OnEnable");
            }
        }
        public bool isActiveAndEnabled { get { return enabledFlag && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour { }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 local;
        Vector3 euler;

        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 localPosition { get { return local; } set { local = value; } }
        public Vector3 position
        {
            // World position is the sum of local offsets up the parents, ignoring their rotation
            // and scale, unlike Unity.
            get { return parentTransform == null ? local : parentTransform.position + local; }
            set { local = parentTransform == null ? value : value - parentTransform.position; }
        }
        public Vector3 eulerAngles
        {
            get { return euler; }
            set { euler = new Vector3(Mathf.Wrap360(value.x), Mathf.Wrap360(value.y), Mathf.Wrap360(value.z)); }
        }
        public Quaternion rotation
        {
            get { return Quaternion.Euler(euler); }
            set { euler = value.eulerAngles; }
        }

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            SetParentRaw(newParent);
            if (worldPositionStays) position = world;
        }
        internal void SetParentRaw(Transform newParent)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
        }

        /// <summary>
        /// Root objects always report index 0 and ignore SetSiblingIndex here, unlike Unity, which
        /// orders roots in the scene.
        /// </summary>
        public int GetSiblingIndex() { return parentTransform == null ? 0 : parentTransform.children.IndexOf(this); }
        public void SetSiblingIndex(int index)
        {
            if (parentTransform == null) return;
            List<Transform> list = parentTransform.children;
            list.Remove(this);
            list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
        }

        public void Translate(Vector3 translation) { position += rotation * translation; }
        /// <summary>
        /// relativeTo is ignored and the angles are added to the stored Euler angles, unlike Unity,
        /// which turns about local or world axes.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
        {
            eulerAngles = euler + new Vector3(xAngle, yAngle, zAngle);
        }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        internal void CopyTo(Transform other)
        {
            other.local = local;
            other.euler = euler;
            other.localScale = localScale;
            if (this is RectTransform r) ((RectTransform)other).rect = r.rect;
        }
    }

    public class RectTransform : Transform
    {
        public Rect rect = new Rect(-50, -50, 100, 100);
    }
}
