// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, MonoBehaviour,
// Transform): a plain world of GameObjects with components, run by Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        private string _name;

        public string name
        {
            get { return this is Component c && c.gameObject != null ? c.gameObject.name : _name; }
            // Setting name on a component here stores a field that its getter never reads, unlike
            // Unity, where it renames the component's GameObject.
            set { _name = value; }
        }

        internal Object CloneRaw() => (Object)MemberwiseClone();

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            GameObject clone = Host.Clone(source, parent);
            return original is GameObject ? (T)(Object)clone : (T)(Object)clone.components.First(c => c.GetType() == original.GetType());
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.persistent = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool persistent;
        internal bool destroyed;
        internal bool isPrefab;

        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            // Every GameObject here gets a RectTransform, unlike Unity, which gives a plain
            // Transform to objects outside a canvas.
            transform = new RectTransform();
            Attach(transform);
            Host.Register(this);
        }

        public GameObject gameObject => this;

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => Host.SetActive(this, value);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return transform;
            var component = (Component)Activator.CreateInstance(type);
            Attach(component);
            // The editor makes a Button with an Image beside it.
            if (component is UI.Button && GetComponent<UI.Image>() == null) Attach(new UI.Image());
            Host.Added(this, component);
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);

        public void Invoke(string methodName, float time) => Host.Invoke(this, methodName, time, 0f);

        public void InvokeRepeating(string methodName, float time, float repeatRate) => Host.Invoke(this, methodName, time, repeatRate);

        public void CancelInvoke(string methodName) => Host.CancelInvoke(this, methodName);

        public bool IsInvoking(string methodName) => Host.IsInvoking(this, methodName);
    }

    public class Transform : Component
    {
        private Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>
        /// position and localPosition are unlinked fields here, so setting one leaves the other
        /// unchanged, unlike Unity, which derives each from the other through the parents.
        /// </summary>
        public Vector3 position;
        public Vector3 localPosition;

        public Transform parent
        {
            get { return _parent; }
            set
            {
                _parent?.children.Remove(this);
                _parent = value;
                value?.children.Add(this);
            }
        }

        public Transform root => _parent == null ? this : _parent.root;
    }

    public class RectTransform : Transform
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
