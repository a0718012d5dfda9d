// Stand-in for UnityEngine.GameObject: a named node of the Transform tree holding components; active state, lookups, copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public bool active = true;
        bool dying;
        internal bool isAsset;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            tag = "Untagged";
            Attach(new Transform());
            EngineLoop.AddRoot(this);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type componentType in components) AddComponent(componentType);
        }

        public Transform transform { get { return (Transform)components[0]; } }

        public GameObject gameObject { get { return this; } }

        public int layer { get; set; }

        public string tag { get; set; }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !active) return false;
                Transform p = transform.parent;
                return p == null ? !isAsset : p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            EngineLoop.WakeTree(this);
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            EngineLoop.Added(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            List<Component> all = Collect(typeof(T), true, includeInactive);
            return all.Count > 0 ? (T)(object)all[0] : default(T);
        }

        public T GetComponentInParent<T>()
        {
            // Inactive objects are searched too. Unity's GetComponentInParent without
            // includeInactive returns only components on active GameObjects.
            for (Transform t = transform; t != null; t = t.parent)
            {
                Component c = t.gameObject.GetComponent(typeof(T));
                if (c != null) return (T)(object)c;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive) { return Convert<T>(Collect(typeof(T), true, includeInactive)); }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return Collect(type, true, includeInactive).ToArray(); }

        static T[] Convert<T>(List<Component> list)
        {
            T[] result = new T[list.Count];
            for (int i = 0; i < result.Length; i++) result[i] = (T)(object)list[i];
            return result;
        }

        // As the engine: the object called on is always searched; below it, without includeInactive, a child
        // (and all under it) is left out when its own active flag is off. The objects above the one called on
        // don't count: a shown tip under a hidden panel is found when the search starts below the panel.
        List<Component> Collect(Type type, bool children, bool includeInactive)
        {
            List<Component> found = new List<Component>();
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
            if (children)
                foreach (Transform child in transform.children) child.gameObject.CollectInto(found, type, true, includeInactive);
            return found;
        }

        void CollectInto(List<Component> found, Type type, bool children, bool includeInactive)
        {
            if (!includeInactive && !active) return;
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
            if (!children) return;
            foreach (Transform child in transform.children)
                child.gameObject.CollectInto(found, type, true, includeInactive);
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject root in EngineLoop.Roots())
            {
                if (!root.activeInHierarchy) continue;
                if (root.name == name) return root;
                Transform t = name.Contains("/") && name.StartsWith(root.name + "/")
                    ? root.transform.Find(name.Substring(root.name.Length + 1))
                    : FindByName(root.transform, name);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        static Transform FindByName(Transform t, string name)
        {
            foreach (Transform child in t.children)
            {
                if (child.name == name && child.gameObject.activeInHierarchy) return child;
                Transform found = FindByName(child, name);
                if (found != null) return found;
            }
            return null;
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour) ((MonoBehaviour)c).CallByName(methodName, value);
        }

        internal override void DestroyNow()
        {
            if (destroyed || dying) return;
            dying = true;
            // The object's own OnDestroy runs before its children go, as Unity's (a child it hands elsewhere there lives on).
            for (int i = components.Count - 1; i >= 1; i--) components[i].DestroyNow();
            foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyNow();
            destroyed = true;
            transform.destroyed = true;
            transform.SetParent(null);
            EngineLoop.RemoveRoot(this);
        }

        internal override Object Clone()
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(map);
            foreach (Object clone in map.Values)
            {
                Component c = clone as Component;
                if (c == null || c is Transform) continue;
                Component fresh = null;
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Unity copies serialized fields only: an event handler set on the original stays behind.
                        if (typeof(Delegate).IsAssignableFrom(f.FieldType)) { f.SetValue(c, null); continue; }
                        // A project field that is neither public nor [SerializeField] starts as a new component's does.
                        if (!f.IsPublic && t.Assembly != typeof(Component).Assembly && !f.IsDefined(typeof(SerializeFieldAttribute), false))
                        { f.SetValue(c, f.GetValue(fresh = fresh ?? (Component)Activator.CreateInstance(c.GetType(), true))); continue; }
                        // A list of objects is copied as Unity copies a serialized list, each of them mapped as below.
                        IList list = f.FieldType.IsGenericType && typeof(Object).IsAssignableFrom(f.FieldType.GetGenericArguments()[0]) ? f.GetValue(c) as IList : null;
                        // Only generic lists and direct object fields are remapped. An array of
                        // objects, or a serializable class holding object references, stays shared
                        // with the original. Unity copies these and points their references inside
                        // the copied tree at the copies.
                        if (list != null)
                        {
                            IList own = (IList)Activator.CreateInstance(f.FieldType);
                            foreach (Object o in list) own.Add(!ReferenceEquals(o, null) && map.ContainsKey(o) ? map[o] : o);
                            f.SetValue(c, own);
                            continue;
                        }
                        Object value = f.GetValue(c) as Object;
                        Object mapped;
                        if (!ReferenceEquals(value, null) && map.TryGetValue(value, out mapped)) f.SetValue(c, mapped);
                    }
            }
            foreach (Component c in copy.GetComponentsInChildren<Component>(true)) EngineLoop.Added(c);
            return copy;
        }

        GameObject CopyTree(Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(name);
            copy.layer = layer;
            copy.tag = tag;
            copy.active = active;
            map[this] = copy;
            Transform from = transform, to = copy.transform;
            to.localPosition = from.localPosition;
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
            map[from] = to;
            for (int i = 1; i < components.Count; i++)
            {
                Component c = components[i].CloneComponent();
                copy.Attach(c);
                map[components[i]] = c;
            }
            foreach (Transform child in from.children)
            {
                GameObject childCopy = child.gameObject.CopyTree(map);
                childCopy.transform.SetParent(to, false);
            }
            return copy;
        }
    }
}
