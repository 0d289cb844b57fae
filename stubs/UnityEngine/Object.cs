// Stand-in for the Unity engine (UnityEngine): a plain replacement so the game scripts build and run here; not the engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Without an equality overload, a destroyed object here still compares unequal to null, unlike
    /// Unity, where a destroyed Object equals null.
    /// </summary>
    public class Object
    {
        string objectName = "";
        internal bool isDestroyed;

        public virtual string name
        {
            get => objectName;
            set => objectName = value;
        }

        // Removal happens at the end of the current frame (see EngineHost).
        public static void Destroy(Object obj)
        {
            if (obj != null)
                EngineHost.QueueDestroy(obj);
        }
    }

    public class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            EngineHost.Register(this);
            transform = new Transform();
            Attach(transform);
        }

        public Transform transform { get; }
        public bool activeSelf => active;

        // Active itself and under active parents: only then does it get messages and get found.
        public bool activeInHierarchy =>
            active && !isDestroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public string tag { get; set; } = "Untagged";

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        internal MonoBehaviour[] Behaviours() => GetComponents<MonoBehaviour>();

        public T AddComponent<T>() where T : Component
        {
            var component = (T)Activator.CreateInstance(typeof(T), true);
            Attach(component);
            if (component is MonoBehaviour behaviour && activeInHierarchy && !EngineHost.Building)
                EngineHost.Wake(behaviour);
            return component;
        }

        void Attach(Component component)
        {
            component.owner = this;
            components.Add(component);
        }

        internal void Detach(Component component) => components.Remove(component);

        public void SetActive(bool value)
        {
            if (active == value || isDestroyed)
                return;
            bool wasActive = activeInHierarchy;
            active = value;
            if (EngineHost.Building)
                return;
            if (!wasActive && activeInHierarchy)
                Activate();
            else if (wasActive && !activeInHierarchy)
                DeactivateTree();
        }

        // This object has just become active in the hierarchy: its behaviours wake, then its children.
        void Activate()
        {
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (!activeInHierarchy)
                    return;
                if (!behaviour.isDestroyed)
                    EngineHost.Wake(behaviour);
            }
            foreach (Transform child in transform.children.ToArray())
            {
                if (child.gameObject.activeSelf && activeInHierarchy)
                    child.gameObject.Activate();
            }
        }

        void DeactivateTree()
        {
            EngineHost.Deactivate(this);
            foreach (Transform child in transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                    child.gameObject.DeactivateTree();
            }
        }

        public void SendMessage(string methodName) => EngineHost.Send(this, methodName, false, null);
        public void SendMessage(string methodName, object value) => EngineHost.Send(this, methodName, true, value);

        /// <summary>
        /// Only an exact name match is found here; Unity's Find also accepts a path of names
        /// separated by slashes.
        /// </summary>
        public static GameObject Find(string name) => EngineHost.Live().FirstOrDefault(go => go.activeInHierarchy && go.name == name);
        public static GameObject FindWithTag(string tag) => EngineHost.Live().FirstOrDefault(go => go.activeInHierarchy && go.tag == tag);
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
    }
}
