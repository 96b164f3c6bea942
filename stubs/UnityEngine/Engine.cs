// Stand-in for the Unity engine's player loop: the objects alive, the lifecycle calls by name
// (Awake, OnEnable, Start, Update, OnDisable, OnDestroy), coroutines, Invoke by name, SendMessage,
// end-of-frame destruction, scene changes, cloning (Instantiate) and the serialized fields a scene
// or prefab fills. An exception in one callback is logged through Debug and the loop goes on.
// Driven by EngineHost (EngineHost.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static readonly List<Action> frameHooks = new List<Action>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysPressed = new HashSet<KeyCode>();
        internal static readonly Stopwatch realtime = Stopwatch.StartNew();
        internal static Thread mainThread = Thread.CurrentThread;
        internal static double time;
        internal static float deltaTime;
        internal static int frameCount;
        internal static string activeScene = "", pendingScene;
        internal static bool quitting;

        internal sealed class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator root;
            internal string name;
            internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            internal double wakeAt;
            internal Routine waitFor;
            internal AsyncOperation waitOp;
            internal int frame;
            internal bool done;
        }

        internal sealed class Invocation
        {
            internal MonoBehaviour owner;
            internal string name;
            internal double at;
            internal float repeat;
            internal bool cancelled;
        }

        // One frame: Start for behaviours new since the last one, Update, invokes, coroutines, tweens,
        // then the objects destroyed during the frame and a scene load asked for.
        internal static void Step(float dt)
        {
            mainThread = Thread.CurrentThread;
            time += dt;
            deltaTime = dt;
            frameCount++;
            keysDown.UnionWith(keysPressed);
            keysPressed.Clear();
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.started || !Live(mb)) continue;
                mb.started = true;
                if (Call(mb, "Start") is IEnumerator start) mb.StartCoroutine(start);
            }
            // Only Update runs each frame in this stub; Unity also calls FixedUpdate and
            // LateUpdate, which are never called here, so code placed in them does not run.
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.started && Live(mb)) Call(mb, "Update");
            foreach (Invocation inv in invokes.ToArray())
            {
                if (inv.cancelled || inv.at > time) continue;
                if (inv.repeat > 0) inv.at += inv.repeat; else Cancel(inv);
                if (inv.owner.destroyed) Cancel(inv); else Call(inv.owner, inv.name);
            }
            foreach (Routine r in routines.ToArray())
            {
                if (r.done || r.frame == frameCount) continue;
                if (time < r.wakeAt || (r.waitFor != null && !r.waitFor.done) || (r.waitOp != null && !r.waitOp.isDone)) continue;
                Resume(r);
            }
            foreach (Action hook in frameHooks.ToArray()) Guard(hook);
            keysDown.Clear();
            while (toDestroy.Count > 0)
            {
                Object[] list = toDestroy.ToArray();
                toDestroy.Clear();
                foreach (Object o in list) DestroyNow(o);
            }
            if (pendingScene != null) LoadScene();
        }

        static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.m_Enabled && mb.go.activeInHierarchy; }

        static void LoadScene()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go._transform._parent == null && !go.dontDestroy) DestroyNow(go);
            activeScene = name;
            if (EngineHost.Scenes.TryGetValue(name, out Action build)) Guard(build);
        }

        internal static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        // ---- lifecycle -------------------------------------------------------------------------

        internal static void Activate(MonoBehaviour mb)
        {
            if (!mb.awakened)
            {
                mb.awakened = true;
                Call(mb, "Awake");
            }
            if (mb.m_Enabled && !mb.destroyed && mb.go.activeInHierarchy) Call(mb, "OnEnable");
        }

        // Runs Awake/OnEnable or OnDisable down a hierarchy whose activeInHierarchy just changed, and
        // plays the Animations set to play automatically.
        // Deactivation stops the coroutines of its behaviours, as in the engine.
        internal static void Propagate(GameObject go, bool active)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (go.destroyed || go.activeInHierarchy != active) return;
                if (active && c is Animation a && a.playAutomatically && a.m_Enabled) a.Play();
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                if (active) Activate(mb);
                else
                {
                    routines.FindAll(r => r.owner == mb).ForEach(Finish);
                    if (mb.awakened && mb.m_Enabled) Call(mb, "OnDisable");
                }
            }
            foreach (Transform child in go._transform.children.ToArray())
                if (child.go._activeSelf && !child.go.destroyed) Propagate(child.go, active);
        }

        internal static void DestroyNow(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is GameObject go)
            {
                bool was = go.activeInHierarchy;
                go.dying = true;
                if (was) Propagate(go, false);
                Kill(go);
                if (go._transform._parent != null) go._transform._parent.children.Remove(go._transform);
            }
            else if (o is Transform)
                Debug.LogError("Destroying the transform component is not permitted.");
            else if (o is Component c)
            {
                if (c is MonoBehaviour mb) Bury(mb, mb.m_Enabled && c.go.activeInHierarchy);
                c.go.components.Remove(c);
                c.destroyed = true;
            }
            else o.destroyed = true;
        }

        static void Kill(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb) Bury(mb, false);
                c.destroyed = true;
            }
            foreach (Transform child in go._transform.children.ToArray()) Kill(child.go);
            go.destroyed = true;
            objects.Remove(go);
        }

        static void Bury(MonoBehaviour mb, bool disable)
        {
            routines.FindAll(r => r.owner == mb).ForEach(Finish);
            invokes.FindAll(i => i.owner == mb).ForEach(Cancel);
            if (disable && mb.awakened) Call(mb, "OnDisable");
            if (mb.awakened) Call(mb, "OnDestroy");
            behaviours.Remove(mb);
        }

        // ---- calls by name ---------------------------------------------------------------------

        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        // The most derived method of that name and parameter count, private ones included.
        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            lock (methods)
            {
                if (methods.TryGetValue((type, name, parameters), out MethodInfo found)) return found;
                for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    found = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .FirstOrDefault(m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == parameters);
                methods[(type, name, parameters)] = found;
                return found;
            }
        }

        internal static object Call(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, args.Length);
            return m == null ? null : Invoke(m, mb, args);
        }

        internal static object Invoke(MethodInfo m, object target, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            return null;
        }

        internal static void Send(GameObject go, string name, object value, bool hasValue)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                MethodInfo m = (hasValue ? FindMethod(mb.GetType(), name, 1) : null) ?? FindMethod(mb.GetType(), name, 0);
                if (m == null) continue;
                received = true;
                Invoke(m, mb, m.GetParameters().Length == 1 ? new[] { value } : new object[0]);
            }
            if (!received) Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        internal static void Schedule(MonoBehaviour mb, string name, float delay, float repeat)
        {
            if (FindMethod(mb.GetType(), name, 0) == null)
            {
                Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called.");
                return;
            }
            invokes.Add(new Invocation { owner = mb, name = name, at = time + delay, repeat = repeat });
        }

        internal static void Cancel(MonoBehaviour mb, string name)
        {
            invokes.FindAll(i => i.owner == mb && (name == null || i.name == name)).ForEach(Cancel);
        }

        static void Cancel(Invocation inv)
        {
            inv.cancelled = true;
            invokes.Remove(inv);
        }

        // ---- coroutines ------------------------------------------------------------------------

        // Runs a coroutine up to its next yield: null waits a frame, WaitForSeconds the clock, a nested
        // IEnumerator runs in place, a Coroutine or an AsyncOperation until it is done.
        internal static void Resume(Routine r)
        {
            r.frame = frameCount;
            r.wakeAt = 0;
            r.waitFor = null;
            r.waitOp = null;
            while (!r.done)
            {
                IEnumerator top = r.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Finish(r);
                    Debug.LogException(e);
                    return;
                }
                if (r.done) return;
                if (!more)
                {
                    r.stack.Pop();
                    if (r.stack.Count == 0) Finish(r);
                    continue;
                }
                object yielded = top.Current;
                if (yielded is IEnumerator nested) { r.stack.Push(nested); continue; }
                // Only these three yields delay the routine beyond a frame; any other value,
                // whatever its type, waits one frame. Unity, by contrast, resumes after
                // WaitForEndOfFrame within the same frame.
                if (yielded is WaitForSeconds wait) r.wakeAt = time + wait.seconds;
                else if (yielded is Coroutine c) r.waitFor = c.routine;
                else if (yielded is AsyncOperation op) r.waitOp = op;
                return;
            }
        }

        internal static void Finish(Routine r)
        {
            r.done = true;
            routines.Remove(r);
        }

        // ---- serialized fields: cloning and scene placement ------------------------------------

        static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();

        // The fields the engine serializes: public or [SerializeField], of a type it can keep.
        internal static FieldInfo[] SerializedFields(Type type)
        {
            lock (fields)
            {
                if (fields.TryGetValue(type, out FieldInfo[] found)) return found;
                List<FieldInfo> list = new List<FieldInfo>();
                for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                        if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Keeps(f.FieldType))
                            list.Add(f);
                return fields[type] = list.ToArray();
            }
        }

        static bool Keeps(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Keeps(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Keeps(t.GetGenericArguments()[0]);
            if (t.Namespace != null && t.Namespace.StartsWith("System")) return false;
            return !t.IsAbstract && !t.IsGenericType && !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false);
        }

        // Instantiate: the hierarchy, its components and their serialized fields, with references
        // inside the copied hierarchy pointed at the copies. Awake and OnEnable run once all is copied.
        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root = CloneTree(original, map);
            root.name = original.name + "(Clone)";
            root._activeSelf = false;
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component src)
                    foreach (FieldInfo f in SerializedFields(src.GetType()))
                        f.SetValue(pair.Value, CopyValue(f.GetValue(src), map, 0));
            root.SetActive(original._activeSelf);
            return root;
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name, src._transform is RectTransform ? new RectTransform() : new Transform());
            go.tag = src.tag;
            go._activeSelf = src._activeSelf;
            map[src] = go;
            map[src._transform] = go._transform;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in src._transform.children)
            {
                Transform copy = CloneTree(child.go, map)._transform;
                copy._parent = go._transform;
                go._transform.children.Add(copy);
            }
            return go;
        }

        static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
            Type t = value.GetType();
            if (value is Array a)
            {
                Array r = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map, depth), i);
                return r;
            }
            if (value is IList list && t.IsGenericType)
            {
                IList r = (IList)Activator.CreateInstance(t);
                foreach (object e in list) r.Add(CopyValue(e, map, depth));
                return r;
            }
            // Nested serializable objects are copied only to depth 8, where Unity's serializer
            // goes to 10; a deeper object is returned as is, so the clone shares that instance
            // with the original.
            if (t.IsClass && t != typeof(string) && depth < 8)
            {
                object r = Activator.CreateInstance(t, true);
                foreach (FieldInfo f in SerializedFields(t)) f.SetValue(r, CopyValue(f.GetValue(value), map, depth + 1));
                return r;
            }
            return value;
        }

        // Scene placement: null serialized references get blank placeholders (a child GameObject,
        // a component on one, or a blank asset), null strings "" and null lists empty ones. A
        // reference to a type already being filled up the chain points back at that object.
        internal static void Fill(GameObject go, List<object> chain)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is Transform) continue;
                chain.Add(c);
                FillFields(c, go, chain, 0);
                chain.RemoveAt(chain.Count - 1);
            }
        }

        // Fields a scene or prefab file sets to null on purpose (PlainFiles.cs).
        internal static readonly HashSet<(object, string)> keepNull = new HashSet<(object, string)>();

        static void FillFields(object target, GameObject owner, List<object> chain, int depth)
        {
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                if (!(f.GetValue(target) is null) || keepNull.Contains((target, f.Name))) continue;
                Type t = f.FieldType;
                object value;
                if (t == typeof(string)) value = "";
                else if (t.IsArray) value = Array.CreateInstance(t.GetElementType(), 0);
                else if (t.IsGenericType) value = Activator.CreateInstance(t);
                else if (typeof(Object).IsAssignableFrom(t)) value = Placeholder(t, f.Name, owner, chain);
                else if (t.IsClass && depth < 8)
                {
                    value = Activator.CreateInstance(t, true);
                    FillFields(value, owner, chain, depth + 1);
                }
                else continue;
                f.SetValue(target, value);
            }
        }

        internal static Object Placeholder(Type t, string name, GameObject owner, List<object> chain)
        {
            foreach (object o in chain)
                if (t.IsInstanceOfType(o)) return (Object)o;
            Type type = Concrete(t);
            if (type == null) return null;
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = new GameObject(name, new RectTransform());
                go._transform.SetParent(owner._transform, false);
                if (type == typeof(GameObject)) return go;
                Component c = go.AddComponent(type);
                Fill(go, chain);
                return c;
            }
            Object asset = (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            return asset;
        }

        static readonly Dictionary<Type, Type> concrete = new Dictionary<Type, Type>();

        // Every type of the loaded assemblies (those that load, where an assembly has some that don't).
        internal static IEnumerable<Type> LoadedTypes()
        {
            return AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); } });
        }

        // An abstract type's placeholder is its first concrete subclass, from its own assembly first.
        static Type Concrete(Type t)
        {
            if (!t.IsAbstract) return t;
            if (concrete.TryGetValue(t, out Type found)) return found;
            return concrete[t] = LoadedTypes()
                .Where(x => !x.IsAbstract && t.IsAssignableFrom(x) && x.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                .OrderBy(x => x.Assembly == t.Assembly ? 0 : 1).ThenBy(x => x.FullName, StringComparer.Ordinal)
                .FirstOrDefault();
        }
    }
}
