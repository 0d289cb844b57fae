// Stand-in for the Unity engine (UnityEngine): a plain replacement so the game scripts build and run here; not the engine.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject => owner;
        public Transform transform => owner?.transform;

        public override string name => owner == null ? "" : owner.name;

        public T GetComponent<T>() => owner == null ? default(T) : owner.GetComponent<T>();
        public void SendMessage(string methodName) => owner.SendMessage(methodName);
    }

    // The parent only groups objects for activation: local and world values are the same stored value.
    public class Transform : Component
    {
        Quaternion storedRotation = Quaternion.identity;
        Transform parentTransform;
        internal readonly System.Collections.Generic.List<Transform> children = new System.Collections.Generic.List<Transform>();

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position { get; set; }

        public Vector3 localPosition
        {
            get => position;
            set => position = value;
        }

        public Quaternion rotation
        {
            get => storedRotation;
            // An all-zero quaternion (default) is taken as "no rotation".
            set => storedRotation = value.x == 0f && value.y == 0f && value.z == 0f && value.w == 0f
                ? Quaternion.identity : value;
        }

        public Quaternion localRotation
        {
            get => rotation;
            set => rotation = value;
        }

        public Vector3 eulerAngles
        {
            get => storedRotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public void Translate(Vector3 translation) => position += storedRotation * translation;
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value)
                    return;
                isEnabled = value;
                if (this is MonoBehaviour behaviour && behaviour.awoken && !isDestroyed
                    && owner != null && owner.activeInHierarchy)
                {
                    EngineHost.CallMessage(behaviour, value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartRoutine(this, routine);

        // Started by name, so that StopCoroutine(name) stops every one of them.
        public Coroutine StartCoroutine(string methodName)
        {
            // A name with no such method makes Invoke throw here, where Unity logs an error
            // instead.
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Coroutine coroutine = StartCoroutine((IEnumerator)method.Invoke(this, null));
            if (coroutine != null)
                coroutine.name = methodName;
            return coroutine;
        }

        public void StopCoroutine(string methodName) => EngineHost.StopRoutines(this, c => c.name == methodName);

        public void StopCoroutine(IEnumerator routine)
        {
            if (routine != null)
                EngineHost.StopRoutines(this, c => c.routine == routine);
        }

        /// <summary>
        /// This is internal here, while Unity's MonoBehaviour.StopAllCoroutines is public.
        /// </summary>
        internal void StopAllCoroutines() => EngineHost.StopRoutines(this, c => true);
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
    }

    public class Renderer : Component
    {
        Material currentMaterial;

        /// <summary>
        /// The first read creates an empty Material, and later reads return that same one. Unity
        /// instead returns a copy of the renderer's assigned material.
        /// </summary>
        public Material material => currentMaterial ??= new Material();
    }
}
