// Stand-in for the Unity engine's player loop, scene graph and script messages (with hooks for the Player and tests), written from the game's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static partial class Engine
    {
        internal class Invocation
        {
            public MonoBehaviour mb;
            public string name;
            public double next;
            public float repeat;
            public bool cancelled;
        }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly List<string> sceneOrder = new List<string>();
        private static readonly Dictionary<string, Action<GameObject>> prefabs = new Dictionary<string, Action<GameObject>>();
        private static readonly Dictionary<(Type, string), int> counts = new Dictionary<(Type, string), int>();
        private static readonly HashSet<(Type, string)> unwired = new HashSet<(Type, string)>();
        private static readonly Dictionary<Type, Func<object, Func<object, object>, object>> copiers = new Dictionary<Type, Func<object, Func<object, object>, object>>();
        private static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        private static readonly Stack<Type> filling = new Stack<Type>();
        private static readonly List<(string, AsyncOperation)> pendingLoads = new List<(string, AsyncOperation)>();
        private static int suspend, tick;
        private static bool inFrame;

        // Exceptions thrown by scripts' messages, coroutines and invokes (printed and kept, as Unity logs them).
        public static readonly List<Exception> Errors = new List<Exception>();

        // Where everything the stand-in prints goes.
        public static Action<string> Output = Console.WriteLine;

        // A scene: the builder creates its objects; their Awake/OnEnable run when it returns.
        public static void RegisterScene(string name, Action build)
        {
            if (!scenes.ContainsKey(name))
                sceneOrder.Add(name);
            scenes[name] = build;
        }

        // What Resources.Load(path) holds: the builder shapes the blank prefab once, when first loaded.
        // A script's GameObject field whose name contains "Prefab" gets such a prefab too, path "<Script>.<field>".
        public static void RegisterPrefab(string path, Action<GameObject> build)
        {
            prefabs[path] = build;
        }

        // How many elements an array or list field of a script gets when the script is added.
        public static void RegisterCount(Type type, string field, int count)
        {
            counts[(type, field)] = count;
        }

        // A field left null when the script is added (the code assigns it itself).
        public static void Unwired(Type type, string field)
        {
            unwired.Add((type, field));
        }

        // How Instantiate copies a serialized plain class (such as NGUI's EventDelegate), given the value and
        // the remapping of the Unity objects it refers to.
        public static void RegisterCopy(Type type, Func<object, Func<object, object>, object> copy)
        {
            copiers[type] = copy;
        }

        // One frame: Start, Update, Invoke, coroutines, LateUpdate, end-of-frame coroutines, Destroy, scene loads.
        public static void Step(float dt = 1f / 30)
        {
            inFrame = true;
            try
            {
                Time.frame++;
                Time.delta = dt;
                Time.now += dt;
                var all = behaviours.ToArray();
                foreach (var mb in all)
                    if (Runs(mb) && !mb.started)
                    {
                        mb.started = true;
                        Send(mb, "Start", null);
                    }
                foreach (var mb in all)
                    if (Runs(mb) && mb.started)
                        Send(mb, "Update", null);
                RunInvokes();
                RunRoutines(false);
                foreach (var mb in all)
                    if (Runs(mb) && mb.started)
                        Send(mb, "LateUpdate", null);
                RunRoutines(true);
                while (destroyQueue.Count > 0)
                {
                    var o = destroyQueue[0];
                    destroyQueue.RemoveAt(0);
                    Object.DestroyImmediate(o);
                }
                while (pendingLoads.Count > 0)
                {
                    var (name, op) = pendingLoads[0];
                    pendingLoads.RemoveAt(0);
                    LoadNow(name, op);
                }
            }
            finally
            {
                inFrame = false;
            }
        }

        // Steps frames until the condition holds; false when maxFrames passed first.
        public static bool RunUntil(Func<bool> cond, int maxFrames = 1000, float dt = 1f / 30)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (cond())
                    return true;
                Step(dt);
            }
            return cond();
        }

        // Sends OnApplicationQuit to every script.
        public static void Quit()
        {
            quitting = true;
            foreach (var mb in behaviours.ToArray())
                if (!mb.destroyed)
                    Send(mb, "OnApplicationQuit", null);
        }

        private static bool Runs(MonoBehaviour mb) => !mb.destroyed && mb.awoken && mb.mEnabled && mb.go.activeInHierarchy;

        internal static void Print(string line)
        {
            Output(line);
        }

        internal static void Report(Exception e)
        {
            if (e is TargetInvocationException t && t.InnerException is not null)
                e = t.InnerException;
            Errors.Add(e);
            Console.Error.WriteLine("exception " + e);
        }

        // ---- scenes ----

        internal static AsyncOperation LoadLevel(string name, bool async)
        {
            var op = new AsyncOperation();
            if (inFrame || async)
                pendingLoads.Add((name, op));
            else
                LoadNow(name, op);
            return op;
        }

        private static void LoadNow(string name, AsyncOperation op)
        {
            op.isDone = true;
            Action build;
            if (!scenes.TryGetValue(name, out build))
            {
                Debug.Log("Level '" + name + "' couldn't be loaded");
                return;
            }
            foreach (var root in roots.ToArray())
                if (!root.keep)
                    DestroyTree(root);
            Application.level = name;
            // The index sent with OnLevelWasLoaded is the scene's place in registration order (the
            // first RegisterScene call gives 0), not a build-settings index as in Unity.
            int index = sceneOrder.IndexOf(name);
            suspend++;
            try
            {
                build();
            }
            catch (Exception e)
            {
                Report(e);
            }
            finally
            {
                suspend--;
            }
            foreach (var root in roots.ToArray())
                Sync(root);
            foreach (var mb in behaviours.ToArray())
                if (!mb.destroyed && mb.go.activeInHierarchy)
                    Send(mb, "OnLevelWasLoaded", index);
        }

        // ---- life cycle ----

        internal static void Sync(GameObject go)
        {
            if (suspend > 0 || go.destroyed)
                return;
            foreach (var c in go.comps.ToArray())
                if (c is MonoBehaviour mb)
                    SyncBehaviour(mb);
            foreach (var child in go.transform.children.ToArray())
                Sync(child.go);
        }

        internal static void SyncBehaviour(MonoBehaviour mb)
        {
            if (suspend > 0 || mb.destroyed)
                return;
            bool active = mb.go.activeInHierarchy;
            if (active && !mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake", null);
            }
            bool on = !mb.destroyed && mb.mEnabled && mb.go.activeInHierarchy && mb.awoken;
            if (on && !mb.enabledState)
            {
                mb.enabledState = true;
                Send(mb, "OnEnable", null);
            }
            else if (!on && mb.enabledState)
            {
                mb.enabledState = false;
                Send(mb, "OnDisable", null);
            }
            if (!mb.go.activeInHierarchy)
                mb.StopAllCoroutines();
        }

        internal static Component Add(GameObject go, Type type)
        {
            var c = Create(go, type);
            if (c is MonoBehaviour mb)
            {
                Fill(mb);
                SyncBehaviour(mb);
            }
            return c;
        }

        private static Component Create(GameObject go, Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = go;
            go.comps.Add(c);
            if (c is MonoBehaviour mb)
                behaviours.Add(mb);
            return c;
        }

        internal static void DestroyTree(GameObject go)
        {
            if (go.destroyed)
                return;
            foreach (var c in go.comps.ToArray())
                if (c is not Transform)
                    DestroyComponent(c);
            // Children made while the tree goes (by an OnDisable, say) go with it.
            while (go.transform.children.Count > 0)
                DestroyTree(go.transform.children[0].go);
            go.transform.destroyed = true;
            go.destroyed = true;
            var p = go.transform.mParent;
            if (p is not null)
                p.children.Remove(go.transform);
            else
                roots.Remove(go);
        }

        internal static void DestroyComponent(Component c)
        {
            if (c.destroyed)
                return;
            if (c is MonoBehaviour mb)
            {
                if (mb.enabledState)
                {
                    mb.enabledState = false;
                    Send(mb, "OnDisable", null);
                }
                if (mb.awoken)
                    Send(mb, "OnDestroy", null);
                mb.StopAllCoroutines();
                behaviours.Remove(mb);
            }
            c.destroyed = true;
            c.go.comps.Remove(c);
        }

        // ---- fields a scene would have wired ----

        private static int Count(Type type, string field)
        {
            for (var t = type; t is not null; t = t.BaseType)
                if (counts.TryGetValue((t, field), out int n))
                    return n;
            return 0;
        }

        private static bool IsUnwired(Type type, string field)
        {
            for (var t = type; t is not null; t = t.BaseType)
                if (unwired.Contains((t, field)))
                    return true;
            return false;
        }

        /// <summary>
        /// Unity leaves an unassigned reference field null, but here each null public field not
        /// marked unwired is filled: a string gets "", an array or List gets the registered count
        /// of elements (0 when none is registered), a component field gets a child object named
        /// after the field with that component added, and a GameObject field gets a child or, when
        /// its name contains Prefab, a prefab; for example a UILabel field named title becomes
        /// child "title" carrying a new UILabel.
        /// </summary>
        private static void Fill(MonoBehaviour mb)
        {
            var type = mb.GetType();
            filling.Push(type);
            try
            {
                foreach (var f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (f.IsInitOnly || f.GetValue(mb) is not null || IsUnwired(type, f.Name))
                        continue;
                    var ft = f.FieldType;
                    object value = null;
                    if (ft == typeof(string))
                        value = "";
                    else if (ft.IsArray)
                    {
                        var et = ft.GetElementType();
                        var arr = Array.CreateInstance(et, Count(type, f.Name));
                        for (int i = 0; i < arr.Length; i++)
                            arr.SetValue(Make(mb, et, f.Name + i), i);
                        value = arr;
                    }
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        var list = (IList)Activator.CreateInstance(ft);
                        var et = ft.GetGenericArguments()[0];
                        int n = Count(type, f.Name);
                        for (int i = 0; i < n; i++)
                            list.Add(Make(mb, et, f.Name + i));
                        value = list;
                    }
                    else if (typeof(Object).IsAssignableFrom(ft))
                        value = Make(mb, ft, f.Name);
                    if (value is not null)
                        f.SetValue(mb, value);
                }
            }
            finally
            {
                filling.Pop();
            }
        }

        private static object Make(MonoBehaviour owner, Type type, string name)
        {
            if (type.IsValueType)
                return Activator.CreateInstance(type);
            if (!typeof(Object).IsAssignableFrom(type) || type.IsAbstract)
                return null;
            if (type == typeof(GameObject))
                return name.Contains("Prefab") ? Prefab(owner.GetType().Name + "." + name, name) : Child(owner.go, name);
            if (!typeof(Component).IsAssignableFrom(type))
            {
                var asset = (Object)Activator.CreateInstance(type, true);
                asset.mName = name;
                return asset;
            }
            foreach (var t in filling)
                if (type.IsAssignableFrom(t))
                {
                    // The type repeats in its own chain: wire the nearest ancestor holding it, if any.
                    for (var p = owner.transform.mParent; p is not null; p = p.mParent)
                    {
                        var found = p.go.Find(type);
                        if (found is not null)
                            return found;
                    }
                    return null;
                }
            var child = Child(owner.go, name);
            return type == typeof(Transform) ? child.transform : child.Find(type) ?? Add(child, type);
        }

        private static GameObject Child(GameObject parent, string name)
        {
            foreach (var t in parent.transform.children)
                if (t.go.mName == name)
                    return t.go;
            var go = new GameObject(name, false);
            Attach(go, parent.transform);
            return go;
        }

        private static void Attach(GameObject go, Transform parent)
        {
            go.transform.mParent = parent;
            parent.children.Add(go.transform);
        }

        // ---- lookups ----

        internal static Transform Path(Transform from, string path, bool create)
        {
            var t = from;
            foreach (var part in path.Split('/'))
            {
                if (part.Length == 0)
                    continue;
                Transform next = null;
                foreach (var c in t.children)
                    if (c.go.mName == part)
                    {
                        next = c;
                        break;
                    }
                if (next is null)
                {
                    if (!create)
                        return null;
                    var go = new GameObject(part, false);
                    Attach(go, t);
                    next = go.transform;
                }
                t = next;
            }
            return t;
        }

        // The object at a slash path from the scene roots (an active one preferred, as a touch or GameObject.Find
        // picks among same-named objects, e.g. list rows), optionally creating it.
        public static GameObject Lookup(string path, bool create)
        {
            path = path.Trim().TrimStart('/');
            string[] parts = path.Split('/');
            foreach (var r in roots)
            {
                var active = r.mName == parts[0] ? ActiveAt(r.transform, parts, 1) : null;
                if (active is not null)
                    return active.go;
            }
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            GameObject root = null;
            foreach (var r in roots)
                if (r.mName == first && (root is null || r.mActive && !root.mActive))
                    root = r;
            if (root is null)
            {
                if (!create)
                    return null;
                root = new GameObject(first);
            }
            return slash < 0 ? root : Path(root.transform, path.Substring(slash + 1), create)?.go;
        }

        private static Transform ActiveAt(Transform t, string[] parts, int i)
        {
            if (!t.go.mActive)
                return null;
            if (i == parts.Length)
                return t;
            foreach (var c in t.children)
                if (c.go.mName == parts[i])
                {
                    var found = ActiveAt(c, parts, i + 1);
                    if (found is not null)
                        return found;
                }
            return null;
        }

        internal static GameObject FindActiveByName(GameObject go, string name)
        {
            if (!go.mActive)
                return null;
            if (go.mName == name)
                return go;
            foreach (var c in go.transform.children)
            {
                var found = FindActiveByName(c.go, name);
                if (found is not null)
                    return found;
            }
            return null;
        }

        internal static Component FindActive(GameObject go, Type type)
        {
            if (!go.mActive)
                return null;
            var found = go.Find(type);
            if (found is not null)
                return found;
            foreach (var c in go.transform.children)
            {
                found = FindActive(c.go, type);
                if (found is not null)
                    return found;
            }
            return null;
        }

        // The slash path of an object from its root.
        public static string PathOf(GameObject go)
        {
            var path = go.mName;
            for (var p = go.transform.mParent; p is not null; p = p.mParent)
                path = p.go.mName + "/" + path;
            return path;
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original)
        {
            var src = original as GameObject ?? (original as Component)?.go;
            if (src is null)
            {
                var copy = original.Copy();
                copy.mName = original.mName + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var clone = CloneTree(src, map);
            clone.mName = src.mName + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component c && c is not Transform)
                    CopyFields(c, (Component)pair.Value, map);
            roots.Add(clone);
            Sync(clone);
            return map[original];
        }

        private static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.mName, false);
            go.mActive = src.mActive;
            go.layer = src.layer;
            var t = go.transform;
            t.localPosition = src.transform.localPosition;
            t.localScale = src.transform.localScale;
            t.localEulerAngles = src.transform.localEulerAngles;
            t.rotation = src.transform.rotation;
            map[src] = go;
            map[src.transform] = t;
            foreach (var c in src.comps)
                if (c is not Transform)
                    map[c] = Create(go, c.GetType());
            foreach (var child in src.transform.children)
                Attach(CloneTree(child.go, map), t);
            return go;
        }

        private static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            if (src is Behaviour b)
                ((Behaviour)dst).mEnabled = b.mEnabled;
            // Private fields are copied as well as public ones, with or without SerializeField,
            // whereas Unity's Instantiate copies only serialized fields; walking up the base types
            // stops before MonoBehaviour, Behaviour and Component, whose own state is only the
            // enabled flag set above.
            for (var t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && Serialized(f.FieldType))
                        f.SetValue(dst, Remap(f.GetValue(src), map));
        }

        // The kinds of field a Unity scene or prefab keeps.
        private static bool Serialized(Type t)
        {
            if (t.IsArray)
                return Serialized(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return Serialized(t.GetGenericArguments()[0]);
            // A plain class counts only when a copier is registered, and a struct only when it is
            // in the UnityEngine namespace, whereas Unity also keeps Serializable classes and
            // structs of the game's own; any other field is left at the value the new component
            // was created with.
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsValueType && t.Namespace == "UnityEngine"
                || copiers.ContainsKey(t);
        }

        private static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o)
                return map.TryGetValue(o, out var m) ? m : o;
            if (v is not null && copiers.TryGetValue(v.GetType(), out var copier))
                return copier(v, x => Remap(x, map));
            if (v is Array a)
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++)
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (var item in list)
                    copy.Add(Remap(item, map));
                return copy;
            }
            return v;
        }

        // ---- Resources ----

        internal static GameObject Prefab(string path, string name)
        {
            var go = new GameObject(name, false);
            go.asset = true;
            Action<GameObject> build;
            if (prefabs.TryGetValue(path, out build))
            {
                try
                {
                    build(go);
                }
                catch (Exception e)
                {
                    Report(e);
                }
            }
            return go;
        }

        // ---- messages ----

        private static MethodInfo[] Methods(Type type, string name)
        {
            MethodInfo[] found;
            if (methods.TryGetValue((type, name), out found))
                return found;
            found = Array.Empty<MethodInfo>();
            for (var t = type; t is not null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var declared = Array.FindAll(t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), m => m.Name == name);
                if (declared.Length > 0)
                {
                    found = declared;
                    break;
                }
            }
            methods[(type, name)] = found;
            return found;
        }

        // Calls the most-derived method of that name taking the value or nothing; false when there is none.
        internal static bool Send(MonoBehaviour mb, string name, object value)
        {
            MethodInfo zero = null, one = null;
            foreach (var m in Methods(mb.GetType(), name))
            {
                var ps = m.GetParameters();
                if (ps.Length == 1 && (value is null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
                    one = m;
                if (ps.Length == 0)
                    zero = m;
            }
            if (one is not null && (value is not null || zero is null))
                Call(one, mb, new[] { value });
            else if (zero is not null)
                Call(zero, mb, null);
            else
                return false;
            return true;
        }

        // Calls a parameterless method by name and returns its result.
        internal static object CallFor(MonoBehaviour mb, string name)
        {
            foreach (var m in Methods(mb.GetType(), name))
                if (m.GetParameters().Length == 0)
                    return Call(m, mb, null);
            Debug.Log("Method " + name + " not found on " + mb.GetType().Name);
            return null;
        }

        private static object Call(MethodInfo m, object target, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (Exception e)
            {
                Report(e);
                return null;
            }
        }

        // ---- Invoke ----

        private static void RunInvokes()
        {
            foreach (var i in invokes.ToArray())
            {
                if (i.cancelled || i.mb.destroyed)
                {
                    invokes.Remove(i);
                    continue;
                }
                if (!i.mb.go.activeInHierarchy || Time.now < i.next)
                    continue;
                if (i.repeat < 0)
                    invokes.Remove(i);
                else
                    i.next += i.repeat;
                CallFor(i.mb, i.name);
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartRoutine(MonoBehaviour mb, IEnumerator e, string name)
        {
            if (e is null)
                return null;
            if (!mb.go.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = mb, e = e, name = name };
            // Counted as the behaviour's before its first step, as in Unity, so a StopAllCoroutines
            // there stops it too.
            mb.routines.Add(co);
            Resume(co);
            if (!co.done)
                routines.Add(co);
            return co;
        }

        private static void Resume(Coroutine co)
        {
            bool more;
            try
            {
                more = co.e.MoveNext();
            }
            catch (Exception e)
            {
                Report(e);
                more = false;
            }
            if (!more || co.done)
            {
                co.done = true;
                foreach (var waiting in routines.ToArray())
                    if (waiting.wait == co && !waiting.done && !waiting.endOfFrame && waiting.frame < Time.frameCount)
                        Resume(waiting);
                return;
            }
            var y = co.e.Current;
            co.frame = Time.frameCount;
            co.tick = tick;
            co.endOfFrame = y is WaitForEndOfFrame;
            co.wait = y;
            if (y is WaitForSeconds ws)
                co.until = Time.now + ws.seconds;
            else if (y is IEnumerator nested)
                co.wait = StartRoutine(co.owner, nested, null) ?? new Coroutine { done = true };
        }

        private static bool Ready(Coroutine co)
        {
            if (!co.endOfFrame && co.frame >= Time.frameCount)
                return false;
            switch (co.wait)
            {
                case Coroutine c:
                    return c.done;
                case WWW w:
                    // A yielded WWW is always ready at its first check, once Wait returns, whereas
                    // Unity resumes the coroutine only in a later frame after the download has
                    // finished.
                    w.Wait();
                    return true;
                case AsyncOperation op:
                    return op.isDone;
                case WaitForSeconds _:
                    return Time.now >= co.until - 1e-6;
                default:
                    return true;
            }
        }

        private static void RunRoutines(bool endOfFrame)
        {
            int pass = ++tick;
            foreach (var co in routines.ToArray())
            {
                if (co.done || co.owner.destroyed)
                {
                    co.done = true;
                    continue;
                }
                if (co.endOfFrame != endOfFrame || co.tick >= pass || !Ready(co))
                    continue;
                Resume(co);
            }
            routines.RemoveAll(co => co.done);
            foreach (var mb in behaviours)
                if (mb.routines.Count > 0)
                    mb.routines.RemoveAll(co => co.done);
        }
    }
}
