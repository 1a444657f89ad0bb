// Stand-in for the Unity engine (UnityEngine): objects, components and their lifecycle.
// Not the engine: it keeps the objects of the loaded scenes in lists and calls the scripts'
// message methods (Awake, OnEnable, Start, Update, ...) by name, as the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        string objName;
        internal bool destroyed;

        public virtual string name { get => objName; set => objName = value; }

        static bool IsNull(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object x, Object y) => IsNull(x) || IsNull(y) ? IsNull(x) && IsNull(y) : ReferenceEquals(x, y);
        public static bool operator !=(Object x, Object y) => !(x == y);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object other ? this == other : IsNull(this) && o is null;
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj) => Destroy(obj, 0);
        public static void Destroy(Object obj, float t)
        {
            if (!IsNull(obj)) StandInHost.ScheduleDestroy(obj, Time.time + t);
        }

        /// <summary>
        /// A child object is detached from its parent here and kept; Unity keeps only root objects
        /// and logs a warning for a child.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            go.transform.parent = null;
            go.ownScene = SceneManager.DontDestroyScene;
        }

        public static Object FindObjectOfType(Type type) =>
            StandInHost.LiveObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components)
                .FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        /// <summary>
        /// Only the overload with position and rotation exists here; Unity also has
        /// Instantiate(original) and overloads that take a parent.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            var clone = GameObject.CloneTree(source, null, map);
            clone.name = source.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            foreach (var pair in map) (pair.Value as Component)?.Remap(map);
            clone.RunActivation();
            return (T)map[original];
        }

        internal Object ShallowCopy() => (Object)MemberwiseClone();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal SceneData ownScene;
        bool active = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            ownScene = StandInHost.SceneForNewObjects();
            StandInHost.Register(this);
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            foreach (var t in components.Where(t => t != typeof(RectTransform))) AddComponent(t);
        }

        GameObject(string name, SceneData scene, Transform sourceTransform)
        {
            this.name = name;
            ownScene = scene;
            StandInHost.Register(this);
            transform = (Transform)sourceTransform.ShallowCopy();
            transform.ResetCopy();
            Attach(transform);
        }

        internal SceneData scene => transform.parent == null ? ownScene : transform.root.gameObject.ownScene;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Serialization.FillSerializableFields(c);
            Attach(c);
            if (activeInHierarchy && !StandInHost.Building && c is Behaviour b) b.Activate();
            return c;
        }

        public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();

        /// <summary>
        /// A tag that is not defined just compares unequal here; Unity reports an error for it.
        /// </summary>
        public bool CompareTag(string tag) => this.tag == tag;

        internal IEnumerable<GameObject> Subtree()
        {
            yield return this;
            foreach (var child in transform.children.ToList())
                foreach (var g in child.gameObject.Subtree()) yield return g;
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool wasActive = activeInHierarchy;
            if (!value && wasActive)
                foreach (var g in Subtree().Where(g => g.activeInHierarchy).Reverse().ToList()) g.Deactivated();
            active = value;
            if (value && activeInHierarchy && !StandInHost.Building) RunActivation();
        }

        // Awake (first time) and OnEnable for every behaviour of the active part of this subtree.
        internal void RunActivation()
        {
            foreach (var g in Subtree().ToList())
                if (g.activeInHierarchy)
                    foreach (var b in g.components.OfType<Behaviour>().ToList()) b.Activate();
        }

        void Deactivated()
        {
            foreach (var b in components.OfType<Behaviour>().ToList())
                if (b.enabled && b.awoken) b.Message("OnDisable");
            foreach (var m in components.OfType<MonoBehaviour>()) m.StopEverything(false);
        }

        internal void DestroyNow()
        {
            if (destroyed) return;
            foreach (var child in transform.children.ToList()) child.gameObject.DestroyNow();
            bool wasActive = activeInHierarchy;
            foreach (var c in components.ToList()) c.DestroyComponent(wasActive);
            transform.parent = null;
            destroyed = true;
            StandInHost.Unregister(this);
        }

        /// <summary>
        /// A method that no script has is passed over silently here; Unity by default logs an error
        /// that the message has no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            foreach (var m in components.OfType<MonoBehaviour>().ToList())
                if (!m.destroyed) m.Message(methodName, value);
        }

        /// <summary>
        /// Only whole names match here; Unity's Find also takes a path with slashes, such as
        /// Parent/Child, to reach a child by its place in the hierarchy.
        /// </summary>
        public static GameObject Find(string name) =>
            StandInHost.LiveObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == name);

        /// <summary>
        /// A tag that is not defined gives null here; Unity throws a UnityException for it.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            StandInHost.LiveObjects().FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);

        internal static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, parent == null ? StandInHost.SceneForNewObjects() : null, src.transform)
            { tag = src.tag, layer = src.layer, active = src.active };
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.parent = parent;
            go.transform.localPosition = src.transform.localPosition;
            foreach (var c in src.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                var copy = (Component)c.ShallowCopy();
                copy.ResetCopy();
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (var child in src.transform.children.ToList()) CloneTree(child.gameObject, go.transform, map);
            return go;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);

        internal virtual void ResetCopy() => destroyed = false;

        // After Instantiate: references into the copied hierarchy point at the copies.
        internal void Remap(Dictionary<Object, Object> map)
        {
            for (var t = GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.GetValue(this) is Object o && !(o is GameObject g && g == gameObject) && map.TryGetValue(o, out var copy))
                        f.SetValue(this, copy);
        }

        internal virtual void DestroyComponent(bool wasActive)
        {
            destroyed = true;
            gameObject.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (!awoken || !gameObject.activeInHierarchy) return;
                Message(value ? "OnEnable" : "OnDisable");
            }
        }

        internal void Activate()
        {
            if (destroyed) return;
            if (!awoken) { awoken = true; Message("Awake"); }
            if (isEnabled && !destroyed) Message("OnEnable");
        }

        internal override void ResetCopy()
        {
            base.ResetCopy();
            awoken = false;
        }

        internal override void DestroyComponent(bool wasActive)
        {
            if (wasActive && awoken && isEnabled) Message("OnDisable");
            if (awoken) Message("OnDestroy");
            base.DestroyComponent(wasActive);
        }

        internal virtual void Message(string methodName, object arg = null) { }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal List<Coroutine> coroutines = new List<Coroutine>();
        internal List<(string method, float at)> invokes = new List<(string, float)>();
        public bool useGUILayout { get; set; } = true;

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1)
                    .OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
            return methods[(type, name)] = m;
        }

        // Calls a message method by name, as the engine does; an exception is logged and the
        // frame goes on.
        internal override void Message(string methodName, object arg = null) => Call(methodName, arg);

        internal object Call(string methodName, object arg = null)
        {
            var m = FindMethod(GetType(), methodName);
            if (m == null) return null;
            try
            {
                return m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                StandInHost.LogException(e.InnerException, this, methodName);
                return null;
            }
        }

        public Coroutine StartCoroutine(IEnumerator routine) => StartCoroutine(routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value) =>
            StartCoroutine((IEnumerator)Call(methodName, value), methodName);

        Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            var c = new Coroutine(this, routine) { methodName = methodName };
            if (routine == null || !gameObject.activeInHierarchy || destroyed)
            {
                // Unity logs this case as an error; here it goes through Debug.Log.
                Debug.Log($"Coroutine couldn't be started on {name}: the game object is inactive");
                c.done = true;
                return c;
            }
            coroutines.Add(c);
            c.Advance();
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            routine.done = true;
            coroutines.Remove(routine);
        }

        public void Invoke(string methodName, float time) => invokes.Add((methodName, Time.time + time));

        internal void StopEverything(bool withInvokes)
        {
            foreach (var c in coroutines) c.done = true;
            coroutines.Clear();
            if (withInvokes) invokes.Clear();
        }

        internal override void ResetCopy()
        {
            base.ResetCopy();
            started = false;
            coroutines = new List<Coroutine>();
            invokes = new List<(string, float)>();
        }

        internal override void DestroyComponent(bool wasActive)
        {
            base.DestroyComponent(wasActive);
            StopEverything(true);
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    /// <summary>
    /// The bounds are dropped here; Unity's RangeAttribute keeps min and max as fields.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    /// <summary>
    /// The required type is ignored here: AddComponent adds nothing more, while Unity also adds any
    /// required component that the object lacks.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute { public RequireComponent(Type requiredComponent) { } }

    // The inspector's part: a new component's serialized fields of a [Serializable] class hold an
    // instance with that class's defaults, and its arrays and lists are empty, not null.
    static class Serialization
    {
        internal static void FillSerializableFields(object target)
        {
            for (var t = target.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Public fields marked NonSerialized and readonly fields are filled here too;
                    // Unity's serializer skips both.
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.GetValue(target) != null) continue;
                    var ft = f.FieldType;
                    if (ft.IsArray) f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(ft));
                    else if (ft == typeof(string)) f.SetValue(target, "");
                    else if (ft.IsClass && ft.IsSerializable && !typeof(Object).IsAssignableFrom(ft) && !typeof(Delegate).IsAssignableFrom(ft))
                        f.SetValue(target, Activator.CreateInstance(ft, true));
                }
        }
    }
}
