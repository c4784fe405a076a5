// Stand-in for Unity's prefab and scene assets: reads the plain text form the project keeps them in
// (an indented object tree, components by type name, fields by name, references by path inside the file).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    public static class Prefab
    {
        static Dictionary<string, Type> types = new Dictionary<string, Type>();

        // One prefab: its single root, not in the scene.
        public static GameObject Load(string text) { return Read(text, true).Single(); }

        // A scene's root objects, ready for Engine.LoadScene.
        public static List<GameObject> LoadScene(string text) { return Read(text, false); }

        static List<GameObject> Read(string text, bool prefab)
        {
            var roots = new List<GameObject>();
            var stack = new List<GameObject>();
            var pending = new List<(Component c, string member, string value)>();
            bool was = Engine.loading;
            Engine.loading = true;
            try
            {
                foreach (var raw in text.Split('\n'))
                {
                    var line = raw.TrimEnd('\r');
                    var body = line.TrimStart(' ');
                    if (body.Length == 0 || body[0] == '#') continue;
                    int depth = (line.Length - body.Length) / 2;
                    var tokens = Tokens(body);
                    if (body[0] == '+')
                    {
                        var owner = stack[depth - 1];
                        var type = FindType(tokens[0].Substring(1));
                        // A second line naming a type the object already has sets fields on that
                        // component instead of adding another, unlike Unity, where an object may
                        // carry several components of one type.
                        var c = owner.GetComponent(type) ?? owner.AddComponent(type);
                        foreach (var pair in tokens.Skip(1))
                        {
                            int eq = pair.IndexOf('=');
                            pending.Add((c, pair.Substring(0, eq), pair.Substring(eq + 1)));
                        }
                        continue;
                    }
                    var go = new GameObject(tokens[0]);
                    foreach (var t in tokens.Skip(1))
                        if (t == "-") go.activeSelfValue = false;
                        else if (t[0] == '#') go.tag = t.Substring(1);
                    if (depth == 0) roots.Add(go);
                    else go.transform.SetParent(stack[depth - 1].transform, false);
                    stack.RemoveRange(depth, stack.Count - depth);
                    stack.Add(go);
                }
                foreach (var (c, member, value) in pending) Set(c, member, value, roots, prefab);
            }
            finally { Engine.loading = was; }
            return roots;
        }

        static List<string> Tokens(string body)
        {
            var tokens = new List<string>();
            int i = 0;
            while (i < body.Length)
            {
                if (body[i] == ' ') { i++; continue; }
                var sb = new System.Text.StringBuilder();
                bool quoted = false;
                for (; i < body.Length && (quoted || body[i] != ' '); i++)
                    if (body[i] == '"') quoted = !quoted;
                    else sb.Append(body[i]);
                tokens.Add(sb.ToString());
            }
            return tokens;
        }

        static Type FindType(string name)
        {
            if (types.TryGetValue(name, out var type)) return type;
            try { Assembly.Load("Assembly-CSharp"); } catch (System.IO.IOException) { }
            type = AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); } })
                .Where(t => t.Name == name && typeof(Component).IsAssignableFrom(t))
                .OrderBy(t => t.Namespace == null ? 0 : 1).FirstOrDefault();
            // An unknown type stops the whole load with an exception, unlike Unity, which loads
            // the rest and logs a warning about the missing script.
            if (type == null) throw new ArgumentException("prefab: unknown component type " + name);
            return types[name] = type;
        }

        // Sets a field or property (a.b: a field of a struct field) from its text.
        static void Set(object target, string member, string value, List<GameObject> roots, bool prefab)
        {
            var dot = member.IndexOf('.');
            if (dot > 0)
            {
                var outer = Member(target.GetType(), member.Substring(0, dot));
                var inner = Get(outer, target);
                Set(inner, member.Substring(dot + 1), value, roots, prefab);
                SetValue(outer, target, inner);
                return;
            }
            var m = Member(target.GetType(), member);
            SetValue(m, target, Parse(value, MemberType(m), roots, prefab));
        }

        static MemberInfo Member(Type type, string name)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (var t = type; t != null; t = t.BaseType)
            {
                var f = t.GetField(name, flags | BindingFlags.DeclaredOnly);
                if (f != null) return f;
                var p = t.GetProperty(name, flags | BindingFlags.DeclaredOnly);
                if (p != null) return p;
            }
            // An unknown name throws here, whereas Unity skips serialized data for which the class
            // has no field.
            throw new ArgumentException("prefab: " + type.Name + " has no member " + name);
        }

        static Type MemberType(MemberInfo m) { return m is FieldInfo f ? f.FieldType : ((PropertyInfo)m).PropertyType; }
        static object Get(MemberInfo m, object o) { return m is FieldInfo f ? f.GetValue(o) : ((PropertyInfo)m).GetValue(o); }

        static void SetValue(MemberInfo m, object o, object value)
        {
            if (m is FieldInfo f) f.SetValue(o, value);
            else ((PropertyInfo)m).SetValue(o, value);
        }

        static object Parse(string text, Type type, List<GameObject> roots, bool prefab)
        {
            if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                var element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var items = text.Length == 0 ? new string[0] : text.Split(';');
                var array = Array.CreateInstance(element, items.Length);
                for (int i = 0; i < items.Length; i++) array.SetValue(Parse(items[i], element, roots, prefab), i);
                if (type.IsArray) return array;
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in array) list.Add(item);
                return list;
            }
            if (text.StartsWith("@"))
            {
                var go = Resolve(text.Substring(1), roots, prefab);
                return type == typeof(GameObject) ? go : (object)go.GetComponent(type) ?? throw new ArgumentException("prefab: no " + type.Name + " on " + text);
            }
            if (type == typeof(string)) return text;
            if (type == typeof(bool)) return bool.Parse(text);
            if (type.IsEnum) return Enum.Parse(type, text);
            if (type == typeof(Sprite) || type == typeof(AudioClip) || type == typeof(Texture2D)) return Resources.Load(text, type);
            var n = text.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            if (type == typeof(Vector2)) return new Vector2(n[0], n[1]);
            if (type == typeof(Vector3)) return new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0);
            if (type == typeof(Color)) return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1);
            if (type == typeof(Rect)) return new Rect(n[0], n[1], n[2], n[3]);
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        static GameObject Resolve(string path, List<GameObject> roots, bool prefab)
        {
            Transform found;
            if (prefab) found = path == "." ? roots[0].transform : roots[0].transform.Find(path);
            else
            {
                var parts = path.Split('/', 2);
                var root = roots.FirstOrDefault(r => r.name == parts[0]);
                found = root == null ? null : parts.Length == 1 ? root.transform : root.transform.Find(parts[1]);
            }
            if (found == null) throw new ArgumentException("prefab: nothing at @" + path);
            return found.gameObject;
        }
    }
}
