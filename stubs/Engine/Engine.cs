// Stand-in for Unity's player: the scene, the player loop (Start, Update, coroutines, delayed calls, destroys,
// scene loads), messages, Instantiate and the hierarchy dump the host prints. The host drives it frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    public static class Engine
    {
        internal static List<GameObject> roots = new List<GameObject>();
        internal static int frameCount;
        internal static bool loading;
        static List<Coroutine> coroutines = new List<Coroutine>();
        static List<(float time, int frame, Action action)> later = new List<(float, int, Action)>();
        static List<(Object obj, float time)> destroys = new List<(Object, float)>();
        static Dictionary<string, Func<IEnumerable<GameObject>>> scenes = new Dictionary<string, Func<IEnumerable<GameObject>>>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static string pendingScene;
        internal static string loadedScene = string.Empty;

        // Set by Application.Quit: the host stops after the frame.
        public static bool QuitRequested { get; internal set; }

        // --- scenes -------------------------------------------------------------------------------------------

        public static void RegisterScene(string name, Func<IEnumerable<GameObject>> build) { scenes[name] = build; }

        internal static void RequestScene(string name) { pendingScene = name; }

        // Destroys what is not DontDestroyOnLoad, builds the scene, awakes its objects.
        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out var build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (var go in roots.ToList())
                if (!go.keepOnLoad) DestroyNow(go);
            loadedScene = name;
            AddToScene(build().ToList());
        }

        internal static void Created(GameObject go)
        {
            if (loading) return;
            go.inScene = true;
            roots.Add(go);
        }

        static void AddToScene(List<GameObject> newRoots)
        {
            foreach (var go in newRoots)
            {
                foreach (var t in go.GetComponentsInChildren<Transform>(true)) t.gameObject.inScene = true;
                roots.Add(go);
            }
            foreach (var go in newRoots) AwakeTree(go);
        }

        static void AwakeTree(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var c in go.components.ToList()) Awake(c);
            foreach (var child in go.transform.children.ToList()) AwakeTree(child.gameObject);
        }

        internal static void Awake(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb == null || mb.awoken || mb.destroyed) return;
            mb.awoken = true;
            Call(mb, "Awake");
            if (mb.enabled) Call(mb, "OnEnable");
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            // Activating only awakes behaviours not yet awoken, and deactivating only drops their
            // coroutines: unlike Unity, OnEnable is not sent again to behaviours already awoken,
            // and OnDisable is not sent here.
            if (nowActive) { AwakeTree(go); return; }
            foreach (var mb in go.GetComponentsInChildren<MonoBehaviour>(true))
                coroutines.RemoveAll(co => co.owner == mb);
        }

        // Active scene objects (or all of them), depth first.
        internal static IEnumerable<GameObject> SceneObjects(bool activeOnly)
        {
            var list = new List<GameObject>();
            foreach (var go in roots.ToList()) Walk(go, activeOnly, list);
            return list;
        }

        static void Walk(GameObject go, bool activeOnly, List<GameObject> list)
        {
            if (go.destroyed || (activeOnly && !go.activeSelf)) return;
            list.Add(go);
            foreach (var c in go.transform.children.ToList()) Walk(c.gameObject, activeOnly, list);
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return SceneObjects(true).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
        }

        // GameObject.Find: an active object by name, or by a path from a root ("uiroot/MainWin").
        internal static GameObject Find(string name)
        {
            if (name.Contains('/'))
            {
                var parts = name.TrimStart('/').Split('/', 2);
                foreach (var root in roots.Where(r => r.activeSelf && r.name == parts[0]))
                {
                    var t = root.transform.Find(parts[1]);
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return SceneObjects(true).FirstOrDefault(go => go.name == name);
        }

        // --- the player loop ----------------------------------------------------------------------------------

        // One frame: pending Starts, Update, coroutines, delayed calls, deferred destroys, a pending scene load.
        public static void Frame()
        {
            frameCount++;
            // Each frame advances a fixed step of timeScale divided by targetFrameRate, or by 30
            // when that is unset (timeScale 1, no rate: 1/30 s), unlike Unity, which measures how
            // long the last frame really took.
            Time.deltaTime = Time.timeScale / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
            Time.time += Time.deltaTime;
            var behaviours = Behaviours();
            foreach (var mb in behaviours)
                if (!mb.started && mb.awoken && mb.enabled && Running(mb))
                {
                    mb.started = true;
                    if (Call(mb, "Start") is IEnumerator routine) StartCoroutine(mb, routine);
                }
            // Only Start and Update are sent in this loop; unlike Unity, LateUpdate and
            // FixedUpdate are not called here.
            foreach (var mb in behaviours)
                if (mb.started && mb.enabled && Running(mb)) Call(mb, "Update");
            foreach (var co in coroutines.ToList())
            {
                if (co.done) continue;
                if (!Running(co.owner)) { coroutines.Remove(co); continue; }
                if (Ready(co)) Step(co);
            }
            coroutines.RemoveAll(co => co.done);
            foreach (var item in later.Where(l => l.frame < frameCount && l.time <= Time.time).ToList())
            {
                later.Remove(item);
                Guard(item.action);
            }
            foreach (var item in destroys.Where(d => d.time <= Time.time).ToList())
            {
                destroys.Remove(item);
                DestroyNow(item.obj);
            }
            if (pendingScene != null)
            {
                var name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        // Runs frames for the given seconds of game time.
        public static void RunFor(float seconds)
        {
            float end = Time.time + seconds;
            do Frame(); while (Time.time < end - 1e-4f);
        }

        // Runs the action on the main loop once the seconds of game time have passed (0: the next frame).
        public static void Later(float seconds, Action action) { later.Add((Time.time + seconds, frameCount, action)); }

        static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e); }
        }

        // --- coroutines ---------------------------------------------------------------------------------------

        static bool Running(MonoBehaviour mb) { return !mb.destroyed && mb.gameObject.activeInHierarchy; }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            Step(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }

        static bool Ready(Coroutine co)
        {
            if (frameCount < co.readyFrame || Time.time < co.readyTime - 1e-4f) return false;
            switch (co.waitingOn)
            {
                case WWW www: return www.isDone;
                case Coroutine other: return other.done || !Running(other.owner);
                default: return true;
            }
        }

        // Runs the coroutine to its next yield.
        static void Step(Coroutine co)
        {
            while (true)
            {
                var top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.done = true; return; }
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { co.done = true; return; }
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waitingOn = y;
                co.readyFrame = frameCount + 1;
                co.readyTime = y is WaitForSeconds w ? Time.time + w.seconds : 0f;
                return;
            }
        }

        // --- messages -----------------------------------------------------------------------------------------

        static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1)
                    .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
            return methods[(type, name)] = found;
        }

        static object Call(MonoBehaviour mb, string name, params object[] args)
        {
            var m = Method(mb.GetType(), name);
            if (m == null) return null;
            object result = null;
            Guard(() => result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { Convert(args.FirstOrDefault(), m.GetParameters()[0].ParameterType) }));
            return result;
        }

        static object Convert(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value;
            if (type.IsEnum) return value is string s ? Enum.Parse(type, s) : Enum.ToObject(type, value);
            return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
        }

        // SendMessage: the named method (public or private, 0 or 1 argument) on every behaviour of the object.
        internal static void SendMessage(GameObject go, string name, object value)
        {
            bool received = false;
            foreach (var mb in go.components.OfType<MonoBehaviour>().Where(c => !c.destroyed).ToList())
                if (Method(mb.GetType(), name) != null) { received = true; Call(mb, name, value); }
            if (!received) Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        // A message to every active behaviour (OnApplicationPause, OnApplicationQuit).
        public static void Broadcast(string name, object value = null)
        {
            foreach (var mb in Behaviours()) if (!mb.destroyed) Call(mb, name, value);
        }

        // --- destroy and instantiate --------------------------------------------------------------------------

        internal static void Destroy(Object obj, float t)
        {
            if (obj != null) destroys.Add((obj, Time.time + t));
        }

        static void DestroyNow(Object obj)
        {
            if (!Object.Alive(obj)) return;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                // OnDestroy comes without a preceding OnDisable here, unlike Unity, which disables
                // an active, enabled behaviour before destroying it.
                foreach (var c in go.components.OfType<MonoBehaviour>().Where(c => c.awoken)) Call(c, "OnDestroy");
                foreach (var c in go.components) c.destroyed = true;
                go.destroyed = true;
                if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
                roots.Remove(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        // Deep copy of a GameObject tree with its components and serialized fields; references inside the copy
        // are re-pointed; the copy is named "<name>(Clone)" and awakes at once.
        internal static Object Instantiate(Object original)
        {
            var source = original as GameObject ?? (original as Component)?.gameObject;
            // Any other Object is handed back as the same instance, unlike Unity, which returns a
            // new copy of it.
            if (source == null) return original;
            var map = new Dictionary<Object, Object>();
            bool was = loading;
            loading = true;
            GameObject copy;
            try { copy = CloneTree(source, null, map); }
            finally { loading = was; }
            foreach (var pair in map.ToList()) if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
            copy.name = source.name + "(Clone)";
            if (!loading) AddToScene(new List<GameObject> { copy });
            return original is Component oc ? map[oc] : copy;
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, activeSelfValue = source.activeSelfValue };
            map[source] = copy;
            map[source.transform] = copy.transform;
            if (parent != null) { copy.transform.parentTransform = parent; parent.children.Add(copy.transform); }
            foreach (var c in source.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(cc);
                map[c] = cc;
            }
            foreach (var child in source.transform.children) CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour fb) ((Behaviour)to).enabled = fb.enabled;
            foreach (var f in SerializedFields(from.GetType())) f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
                case Array a:
                    var copy = (Array)a.Clone();
                    for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                    return copy;
                case IList list when value.GetType().IsGenericType:
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) newList.Add(Remap(item, map));
                    return newList;
                // A value of a [Serializable] class stays the same instance, alone or inside an
                // array or list, so the copy and the original share it, whereas Unity's
                // serialization gives the copy its own instance.
                default: return value;
            }
        }

        // The fields Unity serializes: public or [SerializeField], of serializable types, below the engine's bases.
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            // Unlike Unity, a public field marked [NonSerialized] still counts here, and so do
            // arrays or lists whose elements are themselves arrays or lists, which Unity does not
            // serialize.
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && Serializable(f.FieldType)) yield return f;
        }

        static bool Serializable(Type t)
        {
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            // Any non-generic struct passes here, while Unity serializes a custom struct only when
            // it is marked [Serializable].
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || (t.IsValueType && !t.IsGenericType) || (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t));
        }

        // As Unity's serialization: strings start as "", arrays and lists as empty ones.
        internal static void SerializedDefaults(Component c)
        {
            foreach (var f in SerializedFields(c.GetType()))
            {
                if (f.GetValue(c) != null) continue;
                // A null field of a [Serializable] class is left null here, while Unity's
                // serialization fills it with a new instance.
                if (f.FieldType == typeof(string)) f.SetValue(c, string.Empty);
                else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                else if (f.FieldType.IsGenericType) f.SetValue(c, Activator.CreateInstance(f.FieldType));
            }
        }

        // --- what the host prints -----------------------------------------------------------------------------

        // The active hierarchy (or the part under a path): name, components, texts, sprites; inactive marked.
        public static string Dump(string path = null)
        {
            var sb = new System.Text.StringBuilder();
            IEnumerable<GameObject> tops = roots.ToList();
            if (!string.IsNullOrEmpty(path))
            {
                var found = Find(path);
                if (found == null) return "(nothing active at " + path + ")\n";
                tops = new[] { found };
            }
            foreach (var go in tops) Dump(go, 0, sb);
            return sb.ToString();
        }

        static void Dump(GameObject go, int depth, System.Text.StringBuilder sb)
        {
            sb.Append(' ', depth * 2).Append(go.name);
            var names = go.components.Where(c => !(c is Transform) && !c.destroyed).Select(c => c.GetType().Name).ToList();
            if (names.Count > 0) sb.Append(" [").Append(string.Join(", ", names)).Append(']');
            if (go.tag != "Untagged") sb.Append(" #").Append(go.tag);
            var text = go.GetComponent<UnityEngine.UI.Text>();
            if (text != null && text.text != string.Empty) sb.Append(" \"").Append(text.text.Replace("\r\n", "\\n").Replace("\n", "\\n")).Append('"');
            var image = go.GetComponent<UnityEngine.UI.Image>();
            if (image != null && image.sprite != null) sb.Append(" sprite=").Append(image.sprite.name);
            if (go.transform.localEulerAngles.y != 0) sb.Append(" rotY=").Append(go.transform.localEulerAngles.y.ToString("0.#"));
            if (!go.activeSelf) { sb.Append(" (inactive)\n"); return; }
            sb.Append('\n');
            foreach (var child in go.transform.children.ToList()) Dump(child.gameObject, depth + 1, sb);
        }
    }
}
