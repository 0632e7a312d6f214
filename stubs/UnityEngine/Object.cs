// Stand-in for the Unity engine (not the real thing): objects, game objects and components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string _name;
        internal bool _destroyed;

        public string name
        {
            get { return this is Component c && c.gameObject != null ? c.gameObject.name : _name; }
            // Setting the name of a component stores it on the component, and the getter then
            // still returns the GameObject's name; in Unity this renames the GameObject.
            set { _name = value; }
        }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o._destroyed;
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && IsNull(this);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        /// <summary>
        /// Gives only the stored name, which for a component is its own and not its GameObject's;
        /// Unity also appends the type, as in "Player (Rigidbody2D)".
        /// </summary>
        public override string ToString() => _name;

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original);
        public static void Destroy(Object obj) { Host.Destroy(obj, false); }
        public static void DestroyImmediate(Object obj) { Host.Destroy(obj, true); }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj is Component c ? c.gameObject : obj as GameObject;
            go.transform.root.gameObject._persistent = true;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Host.Components.OfType<T>().Where(c => !c._destroyed && (c as Component).gameObject.activeInHierarchy).ToArray();

        internal object Copy() => MemberwiseClone();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true, _persistent;
        public int layer;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject() : this("GameObject") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Host.Objects.Add(this);
        }

        public bool activeSelf => _activeSelf;
        public bool activeInHierarchy => _activeSelf && !_destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool CompareTag(string value) => tag == value;

        public void SetActive(bool value)
        {
            if (value == _activeSelf) return;
            bool was = activeInHierarchy;
            _activeSelf = value;
            if (was != activeInHierarchy) Host.ActiveChanged(this);
        }

        internal void Attach(Component c)
        {
            c._gameObject = this;
            _components.Add(c);
            Host.Components.Add(c);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            Attach(c);
            Host.Created(c);
            return c;
        }

        public T GetComponent<T>() => _components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default;
            T found = GetComponent<T>();
            for (int i = 0; found == null && i < transform.childCount; i++) found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
            return found;
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }

        /// <summary>
        /// Only an exact whole name matches here; Unity also accepts a path of names split by '/'.
        /// </summary>
        public static GameObject Find(string name) => Host.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Host.Objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        internal GameObject _gameObject;
        internal bool _awoken, _live, _started;

        public GameObject gameObject => _gameObject;
        public Transform transform => _gameObject.transform;
        public string tag => _gameObject.tag;
        public bool CompareTag(string value) => _gameObject.tag == value;
        public T GetComponent<T>() => _gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => _gameObject.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() => _gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        [SerializeField] bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (value == _enabled) return;
                _enabled = value;
                if (_awoken && gameObject.activeInHierarchy)
                {
                    if (value) Host.Enable(this); else Host.Disable(this);
                }
            }
        }

        public bool isActiveAndEnabled => _enabled && gameObject.activeInHierarchy;
    }

    public sealed class Coroutine { }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) { Host.Invokes.Add(new Host.Pending(this, methodName, Time.time + time)); }
        public void CancelInvoke() { Host.Invokes.RemoveAll(p => p.Owner == this); }

        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);

        public Coroutine StartCoroutine(string methodName, object value)
        {
            var method = Host.Find(GetType(), methodName);
            if (method == null || !gameObject.activeInHierarchy)
            {
                Debug.Log($"Coroutine '{methodName}' couldn't be started on {name}");
                return null;
            }
            var routine = (IEnumerator)method.Invoke(this, method.GetParameters().Length == 1 ? new[] { value } : null);
            Host.Run(this, routine);
            return new Coroutine();
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public sealed class WaitForSeconds
    {
        internal readonly float _seconds;
        public WaitForSeconds(float seconds) { _seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class SerializeField : Attribute { }

    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName, menuName;
        public int order;
    }
}
