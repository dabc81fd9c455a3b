// Plain stand-in for the Unity engine: objects, components, behaviours and transforms, with
// only the members that the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        string _name = string.Empty;

        public virtual string name { get { return _name; } set { _name = value; } }

        /// <summary>A destroyed object equals null, as in the engine.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        public static void Destroy(Object obj, float t = 0f) { Engine.Destroy(obj, t); }

        public static T Instantiate<T>(T original) where T : Object
        {
            var go = original as GameObject ?? ((Component)(Object)original).gameObject;
            var copy = Engine.Clone(go);
            return original is GameObject ? (T)(Object)copy : (T)(Object)copy.components[go.components.IndexOf((Component)(Object)original)];
        }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool _activeSelf = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool withTransform)
        {
            this.name = name;
            Engine.objects.Add(this);
            if (withTransform)
            {
                transform = new Transform { gameObject = this };
                components.Add(transform);
            }
        }

        public Transform transform { get; internal set; }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is taken as a tag in this stub, while Unity throws when the tag is not
        /// defined in the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool activeInHierarchy { get { return _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public bool activeSelf
        {
            get { return _activeSelf; }
            internal set { _activeSelf = value; }
        }

        /// <summary>
        /// Calls OnEnable or OnDisable on the behaviours whose state in the hierarchy changes;
        /// a deactivated object's coroutines end.
        /// </summary>
        public void SetActive(bool value)
        {
            var subtree = GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToList();
            var before = subtree.Select(go => go.activeInHierarchy).ToList();
            _activeSelf = value;
            for (int i = 0; i < subtree.Count; i++)
                if (subtree[i].activeInHierarchy != before[i])
                    foreach (var b in subtree[i].components.OfType<MonoBehaviour>().ToList())
                    {
                        if (!value)
                            Engine.Deactivate(b);
                        else if (b.awoken || Engine.inFrame)
                            Engine.Activate(b);
                    }
        }

        public static GameObject Find(string name)
        {
            // Only the whole name is matched, while Unity also accepts a path such as a/b and
            // walks the hierarchy along it.
            return Engine.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>
        /// Adds what RequireComponent asks for first; null public arrays and strings become empty,
        /// as the serializer leaves them.
        /// </summary>
        public Component AddComponent(Type type)
        {
            foreach (var required in type.GetCustomAttributes<RequireComponent>(true))
                if (GetComponent(required.type) == null)
                    AddComponent(required.type);
            if (type == typeof(RectTransform))
                return transform as RectTransform ?? ReplaceTransform();
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
                if (f.GetValue(c) == null && (f.FieldType == typeof(string) || f.FieldType.IsArray))
                    f.SetValue(c, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : (object)string.Empty);
            Engine.Added(c);
            return c;
        }

        RectTransform ReplaceTransform()
        {
            var old = transform;
            var rect = new RectTransform { gameObject = this, localPosition = old.localPosition, rotation = old.rotation, localScale = old.localScale };
            components[components.IndexOf(old)] = rect;
            transform = rect;
            rect.SetParent(old.parent, false);
            old.SetParent(null, false);
            foreach (Transform child in old)
                child.SetParent(rect, false);
            return rect;
        }

        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        /// <summary>The object itself first, then its children depth first.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
                return new T[0];
            return GetComponents<T>().Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren<T>(includeInactive))).ToArray();
        }

        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
                foreach (var c in t.gameObject.GetComponents<T>())
                    return c;
            return default(T);
        }

        /// <summary>Delivers an engine message to every behaviour of the object that has it.</summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
                Engine.Send(b, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;

        /// <summary>A behaviour that wakes up or goes to sleep gets OnEnable or OnDisable.</summary>
        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                    return;
                var b = this as MonoBehaviour;
                if (!value && b != null && b.isActiveAndEnabled && b.awoken)
                    Engine.Send(b, "OnDisable");
                _enabled = value;
                if (value && b != null && b.isActiveAndEnabled && b.awoken)
                    Engine.Send(b, "OnEnable");
            }
        }

        public bool isActiveAndEnabled { get { return _enabled && !destroyed && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool started;

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }

        /// <summary>Starts a coroutine method of this behaviour by its name, private ones too.</summary>
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // When no method has that name, method is null and this line throws, while Unity logs
            // an error that the coroutine couldn't be started.
            var routine = (IEnumerator)method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
            return StartCoroutine(routine, methodName);
        }

        public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, methodName); }

        Coroutine StartCoroutine(IEnumerator routine, string name)
        {
            var c = new Coroutine { owner = this, name = name, routine = routine };
            Engine.coroutines.Add(c);
            c.Advance();
            return c;
        }
    }

    /// <summary>
    /// Positions compose by translation only: rotation and scale are kept as set, not composed.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal List<Transform> children = new List<Transform>();
        [NonSerialized] Transform _parent;

        public Vector3 localPosition { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;
        public Transform parent { get { return _parent; } }

        public Vector3 position
        {
            // Take a parent at (1, 0, 0) turned 90 degrees and scaled by 2, and a child at local
            // (0, 0, 1). The child sits at (1, 0, 1) here, while Unity would first apply the
            // parent's rotation and scale to the local offset.
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }

        public void SetParent(Transform parent) { SetParent(parent, true); }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            var world = position;
            if (_parent != null)
                _parent.children.Remove(this);
            _parent = parent;
            if (parent != null)
                parent.children.Add(this);
            // Only the world position is carried over. Unity with worldPositionStays also keeps
            // the world rotation and scale, which here stay as stored.
            if (worldPositionStays)
                position = world;
        }

        /// <summary>
        /// Only direct children are searched, by exact name, while Unity's Transform.Find also
        /// follows paths such as a/b.
        /// </summary>
        public Transform Find(string n) { return children.FirstOrDefault(t => t.name == n); }

        /// <summary>Turns the object by angle degrees about axis.</summary>
        public void Rotate(Vector3 axis, float angle) { rotation = rotation * Quaternion.AngleAxis(angle, axis); }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }

    public class RectTransform : Transform
    {
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type requiredComponent) { type = requiredComponent; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    public enum RuntimeInitializeLoadType { AfterSceneLoad, BeforeSceneLoad }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
        public readonly RuntimeInitializeLoadType loadType;
        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType = RuntimeInitializeLoadType.AfterSceneLoad) { this.loadType = loadType; }
    }
}
