// Stand-in for the Unity editor's scene and prefab files: the engine stand-in reads plain text files
// instead (a prefab under Resources, "<name>.prefab"; a scene, "<name>.scene", given to
// EngineHost.UseScenes). Not Unity's format. One line per object or field, two spaces of indent per
// level:
//
//   # a comment
//   Name [tag=Canvas] [inactive]: Component, Component     an object (a UI object: RectTransform)
//     .field = 3                                          an array or list of 3 placeholders
//     .field = 3 Component                                ... whose objects carry that component
//     .field: Component                                   the placeholder carries that component
//     .field = @Name                                      the object Name of this file (or its component)
//     .field = 12 | 1.5 | true | "text" | EnumName        a value
//     .field = "a", "b"                                   a list of values (or of objects made from them)
//     .field = @A, @B                                     a list of objects of this file
//     .field = null                                       stays null: no placeholder
//     .onClick = Component.Method(argument)               a persistent call of a UnityEvent member
//                                                         (an argument @Name: that object or its component)
//     Child: Component                                    a child object
//
// A field line belongs to the first component of the object above it that has that member. The
// target of a call is the nearest component of that type: on the object, its parents, then anywhere
// in the file. What no line names stays null and gets a blank placeholder, as placement makes them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// Fields here are filled in by name alone through Engine.SerializedFields, but method lookup
    /// in Call and PersistentCall goes by name and parameter count, not by stored types.
    /// </summary>
    internal static class PlainFiles
    {
        sealed class Spec
        {
            internal string name, tag = "Untagged", file;
            internal bool active = true;
            internal int line;
            internal readonly List<string> components = new List<string>();
            internal readonly List<(string member, string value, int line)> fields = new List<(string, string, int)>();
            internal readonly List<Spec> children = new List<Spec>();
            internal GameObject go;
        }

        // A prefab: its root, kept out of the scene as an inactive template that Instantiate copies.
        internal static GameObject ReadPrefab(string file)
        {
            List<Spec> roots = Build(file);
            if (roots.Count != 1) throw new FormatException(file + ": a prefab holds one root object");
            GameObject root = roots[0].go;
            root.asset = true;
            foreach (GameObject go in root.GetComponentsInChildren<Transform>(true).Select(t => t.go))
            {
                Engine.objects.Remove(go);
                foreach (Component c in go.components)
                    if (c is MonoBehaviour mb) Engine.behaviours.Remove(mb);
            }
            root._activeSelf = roots[0].active;
            return root;
        }

        // A scene: its root objects placed, then each made active as the file says (Awake, OnEnable).
        internal static void PlaceScene(string file)
        {
            foreach (Spec root in Build(file))
                if (root.active) root.go.SetActive(true);
        }

        // The file's objects, each root left inactive until its caller decides.
        static List<Spec> Build(string file)
        {
            List<Spec> roots = Parse(file);
            List<Spec> all = new List<Spec>();
            foreach (Spec root in roots) Create(root, null, all);
            foreach (Spec spec in all)
                foreach (var field in spec.fields) Apply(spec, field.member, field.value, field.line, all);
            foreach (Spec spec in all) Engine.Fill(spec.go, new List<object>());
            return roots;
        }

        static List<Spec> Parse(string file)
        {
            List<Spec> roots = new List<Spec>();
            List<Spec> stack = new List<Spec>();
            string[] lines = File.ReadAllLines(file);
            for (int n = 0; n < lines.Length; n++)
            {
                string raw = lines[n].TrimEnd();
                string text = raw.TrimStart();
                if (text.Length == 0 || text.StartsWith("#")) continue;
                int depth = (raw.Length - text.Length) / 2;
                if (text.StartsWith("."))
                {
                    if (depth == 0 || depth > stack.Count) throw Error(file, n + 1, "a field line belongs under its object");
                    stack.RemoveRange(depth, stack.Count - depth);
                    int eq = text.IndexOf('='), colon = text.IndexOf(':');
                    if (eq > 0 && (colon < 0 || eq < colon))
                        stack[depth - 1].fields.Add((text.Substring(1, eq - 1).Trim(), text.Substring(eq + 1).Trim(), n + 1));
                    else if (colon > 0)
                        stack[depth - 1].fields.Add((text.Substring(1, colon - 1).Trim(), ":" + text.Substring(colon + 1).Trim(), n + 1));
                    else throw Error(file, n + 1, "a field line is .name = value or .name: Component");
                    continue;
                }
                if (depth > stack.Count) throw Error(file, n + 1, "indented too far");
                stack.RemoveRange(depth, stack.Count - depth);
                Spec spec = new Spec { file = file, line = n + 1 };
                int split = text.IndexOf(':');
                string head = split < 0 ? text : text.Substring(0, split);
                string[] words = head.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                spec.name = words[0];
                foreach (string word in words.Skip(1))
                {
                    if (word == "inactive") spec.active = false;
                    else if (word.StartsWith("tag=")) spec.tag = word.Substring(4);
                    else throw Error(file, n + 1, "unknown word " + word);
                }
                if (split >= 0)
                    spec.components.AddRange(text.Substring(split + 1).Split(',').Select(s => s.Trim()).Where(s => s.Length > 0));
                (depth == 0 ? roots : stack[depth - 1].children).Add(spec);
                stack.Add(spec);
            }
            return roots;
        }

        static void Create(Spec spec, Spec parent, List<Spec> all)
        {
            GameObject go = new GameObject(spec.name, new RectTransform());
            go.tag = spec.tag;
            spec.go = go;
            all.Add(spec);
            if (parent == null) go._activeSelf = false;
            else
            {
                go._activeSelf = spec.active;
                go._transform.SetParent(parent.go._transform, false);
            }
            foreach (string component in spec.components) go.AddComponent(FindType(component, spec.file, spec.line));
            foreach (Spec child in spec.children) Create(child, spec, all);
        }

        static void Apply(Spec spec, string member, string value, int line, List<Spec> all)
        {
            foreach (Component c in spec.go.components)
            {
                PropertyInfo p = c.GetType().GetProperty(member, BindingFlags.Instance | BindingFlags.Public);
                if (p != null && typeof(UnityEventBase).IsAssignableFrom(p.PropertyType))
                {
                    ((UnityEventBase)p.GetValue(c)).AddPersistent(Call(spec, value, line, all));
                    return;
                }
                FieldInfo f = Engine.SerializedFields(c.GetType()).FirstOrDefault(x => x.Name == member);
                if (f == null) continue;
                if (typeof(UnityEventBase).IsAssignableFrom(f.FieldType))
                {
                    if (f.GetValue(c) == null) f.SetValue(c, Activator.CreateInstance(f.FieldType));
                    ((UnityEventBase)f.GetValue(c)).AddPersistent(Call(spec, value, line, all));
                }
                else f.SetValue(c, Value(f.FieldType, member, value, spec, line, all));
                return;
            }
            throw Error(spec.file, line, "no component of " + spec.name + " has a member " + member);
        }

        static object Value(Type type, string member, string value, Spec spec, int line, List<Spec> all)
        {
            if (value.StartsWith(":"))
                return Placeholder(type, member, FindType(value.Substring(1).Trim(), spec.file, line), spec.go);
            if (value == "null")
            {
                Engine.keepNull.Add((spec.go.components.First(c => Engine.SerializedFields(c.GetType()).Any(x => x.Name == member)), member));
                return null;
            }
            Type element = type.IsArray ? type.GetElementType()
                : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
            if (value.StartsWith("@") && element == null) return Named(type, value, spec, line, all);
            if (element != null && (value.StartsWith("\"") || value.StartsWith("@")))
            {
                IList values = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
                foreach (string item in value.Split(',').Select(v => v.Trim()))
                    values.Add(item.StartsWith("@") ? Named(element, item, spec, line, all)
                        : element == typeof(string) ? item.Trim('"') : element.GetConstructor(new[] { typeof(string) }) != null
                        ? Activator.CreateInstance(element, item.Trim('"')) : Scalar(element, item.Trim('"'), spec.file, line));
                if (!type.IsArray) return values;
                Array array = Array.CreateInstance(element, values.Count);
                values.CopyTo(array, 0);
                return array;
            }
            if (element != null)
            {
                string[] words = value.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                int count = int.Parse(words[0], CultureInfo.InvariantCulture);
                Type carried = words.Length > 1 ? FindType(words[1], spec.file, line) : null;
                IList list = type.IsArray ? Array.CreateInstance(element, count) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < count; i++)
                {
                    object item = Placeholder(element, member + i, carried, spec.go);
                    if (type.IsArray) list[i] = item; else list.Add(item);
                }
                return list;
            }
            return Scalar(type, value, spec.file, line);
        }

        static object Named(Type type, string value, Spec spec, int line, List<Spec> all)
        {
            Spec target = all.FirstOrDefault(s => s.name == value.Substring(1));
            if (target == null) throw Error(spec.file, line, "no object " + value);
            if (type == typeof(GameObject)) return target.go;
            object found = target.go.components.FirstOrDefault(type.IsInstanceOfType);
            // The first component of the asked type on the named object is taken; a reference in a
            // Unity scene file points at one component by its own file ID, so with two components
            // of one type Unity can name the later one, which this stub never gives.
            return found ?? throw Error(spec.file, line, value + " has no " + type.Name);
        }

        // A blank object of that type, or for a GameObject or component a child object carrying it.
        static object Placeholder(Type type, string name, Type carried, GameObject owner)
        {
            if (!typeof(Object).IsAssignableFrom(type))
                return type.IsValueType ? Activator.CreateInstance(type) : type == typeof(string) ? "" : Activator.CreateInstance(type, true);
            if (carried == null) return Engine.Placeholder(type, name, owner, new List<object>());
            GameObject go = new GameObject(name, new RectTransform());
            go._transform.SetParent(owner._transform, false);
            go.AddComponent(carried);
            if (type != typeof(GameObject) && Find(go, type) == null) go.AddComponent(type);
            Engine.Fill(go, new List<object>());
            return type == typeof(GameObject) ? go : (object)Find(go, type);
        }

        static object Scalar(Type type, string value, string file, int line)
        {
            if (type == typeof(string)) return value.Trim('"');
            if (type.IsEnum) return Enum.Parse(type, value);
            try { return Convert.ChangeType(value.Trim('"'), type, CultureInfo.InvariantCulture); }
            catch (Exception) { throw Error(file, line, "not a " + type.Name + ": " + value); }
        }

        static PersistentCall Call(Spec spec, string value, int line, List<Spec> all)
        {
            int dot = value.IndexOf('.'), open = value.IndexOf('(');
            if (dot < 0) throw Error(spec.file, line, "a call is Component.Method(argument)");
            Type type = FindType(value.Substring(0, dot), spec.file, line);
            string method = open < 0 ? value.Substring(dot + 1) : value.Substring(dot + 1, open - dot - 1);
            string argument = open < 0 ? null : value.Substring(open + 1, value.LastIndexOf(')') - open - 1).Trim();
            Object target = null;
            for (Transform t = spec.go._transform; t != null && target == null; t = t._parent)
                target = t.go.components.FirstOrDefault(type.IsInstanceOfType);
            target = target ?? all.SelectMany(s => s.go.components).FirstOrDefault(type.IsInstanceOfType);
            if (target == null) throw Error(spec.file, line, "no " + type.Name + " in the file");
            PersistentCall call = new PersistentCall { m_Target = target, m_MethodName = method, m_Argument = string.IsNullOrEmpty(argument) ? null : argument };
            if (argument != null && argument.StartsWith("@"))
            {
                Spec named = all.FirstOrDefault(s => s.name == argument.Substring(1));
                call.m_ObjectArgument = named?.go ?? throw Error(spec.file, line, "no object " + argument);
            }
            return call;
        }

        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        // By full name, or by a name no other component type has.
        internal static Type FindType(string name, string file, int line)
        {
            lock (types)
            {
                if (types.TryGetValue(name, out Type found)) return found;
                Type[] all = Engine.LoadedTypes()
                    .Where(t => typeof(Component).IsAssignableFrom(t) && (t.FullName == name || t.Name == name)).ToArray();
                found = all.FirstOrDefault(t => t.FullName == name) ?? (all.Length == 1 ? all[0] : null);
                if (found == null) throw Error(file, line, (all.Length == 0 ? "no component type " : "more than one component type ") + name);
                return types[name] = found;
            }
        }

        static FormatException Error(string file, int line, string message)
        {
            return new FormatException(Path.GetFileName(file) + ":" + line + ": " + message);
        }

        static Component Find(GameObject go, Type type) { return go.components.FirstOrDefault(type.IsInstanceOfType); }
    }

    // A call a scene or prefab file wires into a UnityEvent: a method by name on a target object,
    // with the file's argument converted to its one parameter. Instantiate copies it to the copy.
    [Serializable]
    internal sealed class PersistentCall
    {
        [SerializeField] internal Object m_Target;
        [SerializeField] internal string m_MethodName;
        [SerializeField] internal string m_Argument;
        [SerializeField] internal Object m_ObjectArgument;

        internal void Invoke()
        {
            if (m_Target == null) return;
            // The method is picked by name and by whether the file gave an argument (one parameter
            // or none), and the argument text is then converted to whatever type that method's
            // parameter has; a Unity persistent call instead keeps a listener mode and a typed
            // argument and looks the method up by that argument type.
            MethodInfo m = m_Target is MonoBehaviour ? Engine.FindMethod(m_Target.GetType(), m_MethodName, m_Argument == null ? 0 : 1) : null;
            m = m ?? m_Target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .FirstOrDefault(x => x.Name == m_MethodName && x.GetParameters().Length == (m_Argument == null ? 0 : 1));
            if (m == null)
            {
                Debug.LogError("The persistent call " + m_Target.GetType().Name + "." + m_MethodName + " has no method.");
                return;
            }
            object[] args = m_Argument == null ? new object[0] : new[] { Argument(m.GetParameters()[0].ParameterType) };
            Engine.Invoke(m, m_Target, args);
        }

        object Argument(Type type)
        {
            if (typeof(Object).IsAssignableFrom(type))
                return type == typeof(GameObject) ? m_ObjectArgument : (m_ObjectArgument as GameObject)?.components.FirstOrDefault(type.IsInstanceOfType);
            if (type == typeof(string)) return m_Argument.Trim('"');
            if (type.IsEnum) return Enum.Parse(type, m_Argument);
            return Convert.ChangeType(m_Argument, type, CultureInfo.InvariantCulture);
        }
    }
}
