// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Transform, RectTransform, Behaviour, MonoBehaviour and coroutines): the members the project calls.
// A destroyed object equals null; AddComponent runs Awake and OnEnable at once on an active object;
// Start, Update, coroutines and invokes run in the frame loop of Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string m_Name = "";
        internal bool destroyed;

        internal virtual Object NameOwner { get { return this; } }

        public string name { get { return NameOwner.m_Name; } set { NameOwner.m_Name = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }

        // A destroyed object also Equals null, as in the engine.
        public override bool Equals(object other) { return other is null ? this == null : ReferenceEquals(this, other); }

        public override int GetHashCode() { return base.GetHashCode(); }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static Object Instantiate(Object original)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject go) return Engine.Clone(go);
            if (original is Component c)
                return Engine.Clone(c.go).components[c.go.components.IndexOf(c)];
            // Any other object is copied field by field with MemberwiseClone, so its
            // reference-type fields stay shared with the original; Unity copies the serialized
            // data of such an object instead.
            Object copy = (Object)original.MemberwiseClone();
            copy.name = original.name + "(Clone)";
            return copy;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        // Destroyed at the end of the frame, as in the engine.
        public static void Destroy(Object obj)
        {
            if (!(obj is null) && !Engine.toDestroy.Contains(obj)) Engine.toDestroy.Add(obj);
        }

        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.go;
            if (go is null) return;
            if (go._transform._parent != null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            go.dontDestroy = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] found = FindObjectsOfType<T>();
            return found.Length > 0 ? found[0] : null;
        }

        // Objects on active GameObjects only, as in the engine.
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                if (go is T g) found.Add(g);
                foreach (Component c in go.components)
                    if (c is T t) found.Add(t);
            }
            return found.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform _transform;
        internal bool _activeSelf = true, dontDestroy, dying, asset;

        // Set by the host when it places a scene object.
        public string tag { get; set; } = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, new Transform()) { }

        // Scripts touch GameObjects on the main thread only, so this thread is the main one.
        internal GameObject(string name, Transform transform)
        {
            Engine.mainThread = System.Threading.Thread.CurrentThread;
            this.name = name;
            Attach(transform);
            Engine.objects.Add(this);
        }

        internal MissingReferenceException Missing()
        {
            return new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
        }

        public Transform transform { get { if (destroyed) throw Missing(); return _transform; } }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return _activeSelf; } }

        public bool activeInHierarchy
        {
            get { return !dying && !asset && _activeSelf && (_transform._parent == null || _transform._parent.go.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (destroyed) throw Missing();
            if (_activeSelf == value) return;
            bool was = activeInHierarchy;
            _activeSelf = value;
            if (was != activeInHierarchy) Engine.Propagate(this, !was);
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            if (c is Transform t) _transform = t;
            if (c is MonoBehaviour mb) Engine.behaviours.Add(mb);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        internal Component AddComponent(Type type)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type required in rc.types)
                    if (components.Find(required.IsInstanceOfType) == null) AddComponent(required);
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (!type.IsInstanceOfType(_transform)) UseRectTransform();
                return _transform;
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (c is MonoBehaviour mb && activeInHierarchy) Engine.Activate(mb);
            return c;
        }

        // Adding a RectTransform replaces the Transform, as in the engine.
        internal void UseRectTransform()
        {
            Transform old = _transform;
            RectTransform rt = new RectTransform { go = this, _parent = old._parent };
            rt.m_LocalPosition = old.m_LocalPosition;
            rt.m_LocalRotation = old.m_LocalRotation;
            rt.m_LocalScale = old.m_LocalScale;
            if (old._parent != null) old._parent.children[old._parent.children.IndexOf(old)] = rt;
            rt.children.AddRange(old.children);
            foreach (Transform child in rt.children) child._parent = rt;
            components[components.IndexOf(old)] = rt;
            _transform = rt;
            old.destroyed = true;
        }

        public T GetComponent<T>()
        {
            if (destroyed) throw Missing();
            foreach (Component c in components)
                if (c is T t) return t;
            return default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        internal T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        void Collect<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (Component c in components)
                if (c is T t) found.Add(t);
            foreach (Transform child in _transform.children)
                child.go.Collect(found, includeInactive);
        }

        public void SendMessage(string methodName, object value) { Engine.Send(this, methodName, value, true); }

        public static GameObject Find(string name)
        {
            // Compares the whole name with each object in creation order; Unity's Find also takes
            // a path with slashes and follows it through the hierarchy, which this stub does not.
            return Engine.objects.Find(g => g.name == name && g.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that no object carries gives null here whether or not it is defined; Unity
            // throws a UnityException for a tag that is not defined in the project.
            return Engine.objects.Find(g => g.tag == tag && g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        internal override Object NameOwner { get { return go is null ? this : (Object)go; } }

        public GameObject gameObject
        {
            get
            {
                if (destroyed)
                    throw new MissingReferenceException("The object of type '" + GetType().Name + "' has been destroyed but you are still trying to access it.");
                return go;
            }
        }

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t._parent)
            {
                T found = t.go.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }

        public void SendMessage(string methodName) { Engine.Send(gameObject, methodName, null, false); }
    }

    public class Transform : Component
    {
        internal Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        [SerializeField] internal Vector3 m_LocalPosition;
        [SerializeField] internal Quaternion m_LocalRotation;
        [SerializeField] internal Vector3 m_LocalScale = Vector3.one;

        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
        public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

        // World space follows the parents' positions and scales; rotations turn nothing here.
        public Vector3 position
        {
            get { return _parent == null ? m_LocalPosition : _parent.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }

        internal Vector3 lossyScale { get { return _parent == null ? m_LocalScale : Vector3.Mul(_parent.lossyScale, m_LocalScale); } }

        internal Vector3 TransformPoint(Vector3 p) { return Vector3.Add(position, Vector3.Mul(lossyScale, p)); }

        public Vector3 InverseTransformPoint(Vector3 position) { return Vector3.Div(Vector3.Sub(position, this.position), lossyScale); }

        public Transform parent { get { return _parent; } set { SetParent(value); } }

        public void SetParent(Transform parent) { SetParent(parent, true); }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            GameObject g = gameObject;
            for (Transform p = parent; p != null; p = p._parent)
                if (p == this) { Debug.LogError("Cannot set a transform's parent to itself or to one of its children."); return; }
            bool was = g.activeInHierarchy;
            Vector3 worldPosition = position, worldScale = lossyScale;
            if (_parent != null) _parent.children.Remove(this);
            _parent = parent;
            if (parent != null) parent.children.Add(this);
            if (worldPositionStays)
            {
                position = worldPosition;
                m_LocalScale = parent == null ? worldScale : Vector3.Div(worldScale, parent.lossyScale);
            }
            if (was != g.activeInHierarchy) Engine.Propagate(g, !was);
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= children.Count) throw new UnityException("Transform child out of bounds");
            return children[index];
        }

        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        public void SetSiblingIndex(int index)
        {
            // A root transform is left where it is in this stub; Unity reorders root objects
            // within their scene.
            if (_parent == null) return;
            List<Transform> list = _parent.children;
            list.Remove(this);
            list.Insert(Math.Clamp(index, 0, list.Count), this);
        }

        /// <summary>
        /// Every root transform reports 0 here, while Unity gives its index among the scene's root
        /// objects.
        /// </summary>
        public int GetSiblingIndex() { return _parent == null ? 0 : _parent.children.IndexOf(this); }
    }

    // A UI transform: the anchored position is the local position (anchors and pivot at the centre).
    public class RectTransform : Transform
    {
        [SerializeField] internal Vector2 m_SizeDelta;

        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; } }

        public Rect rect { get { return new Rect(-m_SizeDelta.x / 2, -m_SizeDelta.y / 2, m_SizeDelta.x, m_SizeDelta.y); } }
    }

    public class Behaviour : Component
    {
        [SerializeField] internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour mb && mb.awakened && !destroyed && go.activeInHierarchy)
                    Engine.Call(mb, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awakened, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Engine.Routine r = new Engine.Routine { owner = this, root = routine };
            r.stack.Push(routine);
            Engine.routines.Add(r);
            Engine.Resume(r);
            return new Coroutine(r);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            Coroutine c = StartCoroutine((IEnumerator)Engine.Call(this, methodName));
            if (c != null) c.routine.name = methodName;
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.routine.owner == this) Engine.Finish(routine.routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Engine.routines.FindAll(r => r.owner == this && r.root == routine).ForEach(Engine.Finish);
        }

        // Stops only coroutines started by name.
        public void StopCoroutine(string methodName) { Engine.routines.FindAll(r => r.owner == this && r.name == methodName).ForEach(Engine.Finish); }

        public void StopAllCoroutines() { Engine.routines.FindAll(r => r.owner == this).ForEach(Engine.Finish); }

        public void Invoke(string methodName, float time) { Engine.Schedule(this, methodName, time, 0); }

        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.Schedule(this, methodName, time, repeatRate); }

        public void CancelInvoke() { Engine.Cancel(this, null); }

        public void CancelInvoke(string methodName) { Engine.Cancel(this, methodName); }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Engine.Routine routine;
        internal Coroutine(Engine.Routine routine) { this.routine = routine; }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // Loads finish at once here, so an operation is done when it is made.
    public class AsyncOperation : YieldInstruction
    {
        internal bool isDone { get { return true; } }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal ResourceRequest(Object asset) { this.asset = asset; }
        public Object asset { get; }
    }

    internal class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        /// <summary>
        /// The tooltip text is dropped in this stub; Unity keeps it in the attribute's tooltip
        /// field.
        /// </summary>
        public TooltipAttribute(string tooltip) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type[] types;
        public RequireComponent(Type requiredComponent) { types = new[] { requiredComponent }; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { types = new[] { requiredComponent, requiredComponent2 }; }
    }
}
