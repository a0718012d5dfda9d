// Stand-in for UnityEngine.Component: a part attached to a GameObject; forwards name, tag and the component lookups to it.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }

        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }

        public T GetComponentInChildren<T>(bool includeInactive) { return gameObject.GetComponentInChildren<T>(includeInactive); }

        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }

        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }

        internal virtual Component CloneComponent() { return (Component)MemberwiseClone(); }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            destroyed = true;
            gameObject.components.Remove(this);
        }

        /// <summary>
        /// Gives the copy's first component of this type, unlike Unity, which returns the clone of
        /// this very component; they differ when several components of that type are attached.
        /// </summary>
        internal override Object Clone()
        {
            GameObject copy = (GameObject)Instantiate(gameObject);
            return copy.GetComponent(GetType());
        }
    }
}
