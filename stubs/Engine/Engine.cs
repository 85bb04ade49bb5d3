// Stand-in for the engine's player loop: the scene's objects, Awake/OnEnable/Start/Update, coroutines,
// Invoke, deferred Destroy, Instantiate and scene loading. Time is simulated: every frame is a
// fixed step, so the same input gives the same run. The start (player/) builds each scene's
// objects through SceneBuilder and drives the frames through Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Every script hook goes through Call, which finds a method by name on the type or any of its
    /// base types and rethrows what that method throws. Added, BuildScene and Clone bring
    /// components to Awake and OnEnable, and ActivationChanged pairs OnEnable and OnDisable with
    /// changes to whether an object is active. Step drives each frame through shared lists of
    /// behaviours, coroutines and timers. Destroy only queues an object, and EndFrame runs
    /// DestroyNow on the queue until it is empty, then loads any scene left in pendingScene, so
    /// objects vanish and scenes change only at the end of a frame.
    /// </summary>
    public static class Engine
    {
        public const float FrameTime = 1f / 30f;

        /// <summary>Builds the named scene's objects (the player's scene table).</summary>
        public static Action<string> SceneBuilder;

        /// <summary>Gives a prefab placeholder (Resources path, object) the scripts the missing prefab carried.</summary>
        public static Action<string, GameObject> PrefabBuilder;

        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Timer> invokes = new List<Timer>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<KeyValuePair<Object, float>> destroyLater = new List<KeyValuePair<Object, float>>();
        static readonly List<Behaviour> awakeLater = new List<Behaviour>();
        static bool building;
        internal static string pendingScene;
        internal static AsyncOperation pendingAsync;
        internal static float time;
        internal static int frame;

        internal class Timer { public MonoBehaviour owner; public string method; public float due; }

        // ---- the hierarchy

        internal static IEnumerable<Transform> Subtree(Transform t)
        {
            yield return t;
            foreach (Transform c in t.children.ToList())
                foreach (Transform d in Subtree(c)) yield return d;
        }

        internal static IEnumerable<GameObject> AllObjects()
        {
            return roots.ToList().SelectMany(Subtree).Select(t => t.go).Where(g => !g.destroyed);
        }

        /// <summary>An object's name or Name/Child/...: the first part among the active objects.</summary>
        public static Transform FindPath(string path)
        {
            string[] parts = path.Trim('/').Split('/');
            foreach (GameObject g in AllObjects())
            {
                if (g.name != parts[0] || !g.activeInHierarchy) continue;
                Transform t = g.transform;
                for (int i = 1; i < parts.Length && t != null; i++)
                    t = t.children.FirstOrDefault(c => !c.go.destroyed && c.go.name == parts[i] && c.go.activeSelfFlag);
                if (t != null) return t;
            }
            return null;
        }

        public static IEnumerable<Component> ComponentsOf(GameObject g) { return g.components.Where(c => !c.destroyed).ToList(); }

        public static string PathOf(Transform t) { return t.parentT == null ? t.go.name : PathOf(t.parentT) + "/" + t.go.name; }

        public static IEnumerable<GameObject> ActiveObjects(Transform under = null)
        {
            IEnumerable<Transform> all = under == null ? roots.ToList().SelectMany(Subtree) : Subtree(under);
            return all.Select(t => t.go).Where(g => !g.destroyed && g.activeInHierarchy);
        }

        internal static Type TypeNamed(string name)
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
                if (t != null) return t;
            }
            return null;
        }

        // ---- calling scripts

        static MethodInfo Method(Type type, string name, bool withArg)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == (withArg ? 1 : 0)) return m;
            return null;
        }

        /// <summary>Calls a method by name (public or private, 0 or 1 argument); false when there is none.</summary>
        internal static bool Call(Component c, string name, object arg, bool argAllowed)
        {
            MethodInfo m = Lookup(c.GetType(), name, arg, argAllowed);
            if (m == null) return false;
            Invoke(c, m, arg);
            return true;
        }

        // With an argument, the one-parameter form first; without, the parameterless one.
        static MethodInfo Lookup(Type type, string name, object arg, bool argAllowed)
        {
            return (argAllowed && arg != null ? Method(type, name, true) : null) ?? Method(type, name, false)
                ?? (argAllowed ? Method(type, name, true) : null);
        }

        internal static object Invoke(Component c, string name, object arg)
        {
            MethodInfo m = Lookup(c.GetType(), name, arg, true);
            if (m == null) throw new MissingMethodException(c.GetType().Name, name);
            return Invoke(c, m, arg);
        }

        static object Invoke(Component c, MethodInfo m, object arg)
        {
            try
            {
                return m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { Convert(arg, m.GetParameters()[0].ParameterType) });
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        static object Convert(object arg, Type to)
        {
            if (arg == null || to.IsInstanceOfType(arg)) return arg;
            if (to.IsEnum) return Enum.ToObject(to, arg);
            return System.Convert.ChangeType(arg, to, System.Globalization.CultureInfo.InvariantCulture);
        }

        // ---- the life of components

        internal static void Added(Component c)
        {
            if (!(c is Behaviour b)) return;
            behaviours.Add(b);
            if (building) awakeLater.Add(b);
            else if (c.go.activeInHierarchy) Wake(b);
        }

        static void Wake(Behaviour b)
        {
            if (b.awoken || b.destroyed) return;
            b.awoken = true;
            Call(b, "Awake", null, false);
            if (b.enabled && !b.destroyed && b.go.activeInHierarchy) Call(b, "OnEnable", null, false);
        }

        internal static void ActivationChanged(Transform t, bool active)
        {
            foreach (Transform d in Subtree(t).ToList())
            {
                if (!d.go.activeSelfFlag && d != t) continue;
                foreach (Behaviour b in d.go.components.OfType<Behaviour>().ToList())
                {
                    if (active)
                    {
                        if (!b.awoken) Wake(b);
                        else if (b.enabled) Call(b, "OnEnable", null, false);
                    }
                    else if (b.awoken)
                    {
                        if (b.enabled) Call(b, "OnDisable", null, false);
                        if (b is MonoBehaviour mb) StopCoroutines(mb, co => true);
                    }
                }
            }
        }

        /// <summary>Creates a scene's objects: Awake waits until all of them are there.</summary>
        public static void BuildScene(Action build)
        {
            building = true;
            try { build(); }
            finally { building = false; }
            foreach (Behaviour b in awakeLater.ToList())
                if (b.go.activeInHierarchy) Wake(b);
            awakeLater.Clear();
        }

        // ---- coroutines and Invoke

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            Coroutine co = new Coroutine { routine = routine, methodName = name, owner = owner };
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine co in coroutines.Where(c => c.owner == (object)owner && which(c)).ToList())
            {
                co.stopped = true;
                coroutines.Remove(co);
            }
        }

        static void Advance(Coroutine co)
        {
            bool moved;
            try { moved = co.routine.MoveNext(); }
            catch { co.done = true; coroutines.Remove(co); throw; }
            if (!moved || co.stopped)
            {
                co.done = true;
                coroutines.Remove(co);
                return;
            }
            object y = co.routine.Current;
            co.waitingOn = y;
            if (y is WaitForSeconds w) co.resumeAt = time + w.seconds;
        }

        static bool Ready(Coroutine co)
        {
            switch (co.waitingOn)
            {
                case WaitForSeconds _: return time >= co.resumeAt - 0.0001f;
                case Coroutine inner: return inner.done || inner.stopped;
                case AsyncOperation op: return op.isDone;
                case CustomYield cy: return !cy.Waiting;
                default: return true;
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
        {
            invokes.Add(new Timer { owner = owner, method = method, due = time + delay });
        }

        // ---- destroy and instantiate

        internal static void Destroy(Object obj, float delay = 0)
        {
            if (ReferenceEquals(obj, null) || !obj) return;
            if (obj is GameObject g) g.Use();
            if (delay > 0) destroyLater.Add(new KeyValuePair<Object, float>(obj, time + delay));
            else if (!toDestroy.Contains(obj)) toDestroy.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject g)
            {
                foreach (Transform t in Subtree(g.transform).Reverse().ToList())
                {
                    foreach (Component c in t.go.components.ToList()) DestroyComponent(c);
                    t.go.destroyed = true;
                }
                Transform tr = g.RawTransform;
                if (tr.parentT != null) tr.parentT.children.Remove(tr);
                else roots.Remove(tr);
            }
            else if (obj is Transform) DestroyNow(((Component)obj).go);
            else if (obj is Component comp)
            {
                DestroyComponent(comp);
                comp.go.components.Remove(comp);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is Behaviour b)
            {
                if (b.awoken && b.enabled && b.go.activeInHierarchy) Call(b, "OnDisable", null, false);
                if (b.awoken) Call(b, "OnDestroy", null, false);
                if (b is MonoBehaviour mb) { StopCoroutines(mb, co => true); invokes.RemoveAll(i => i.owner == mb); }
                behaviours.Remove(b);
            }
            c.destroyed = true;
            if (c is Collider && c.go.Existing<Collider>() == null) c.go.colliderRemoved = true;
        }

        /// <summary>A tap reaches an object unless the code took its collider away.</summary>
        public static bool Clickable(GameObject g) { return !g.colliderRemoved; }

        internal static Object Clone(Object original)
        {
            // Unlike Unity, which returns the copy of the very component given, this stub returns
            // the first component of that type on the copy, which is a different one when the
            // object carries two components of the same type.
            if (original is Component comp) return ((GameObject)Clone(comp.go)).GetComponent(comp.GetType());
            GameObject src = (GameObject)original;
            var map = new Dictionary<object, object>();
            GameObject copy = CopyTree(src, null, map);
            // Unlike Unity, which copies only serialized fields and leaves the others as a new
            // instance has them, this stub copies every field through MemberwiseClone and then
            // points references into the tree at their copies. Only MonoBehaviours get their own
            // lists and dictionaries, so other components share theirs with the original.
            foreach (Component c in map.Values.OfType<Component>())
                foreach (FieldInfo f in Fields(c.GetType()))
                {
                    object v = f.GetValue(c);
                    if (v is List<EventDelegate> list) f.SetValue(c, list.Select(d => d.Copy(map)).ToList());
                    else if (v != null && map.TryGetValue(v, out object mapped)) f.SetValue(c, mapped);
                    else if (c is MonoBehaviour && (v is IList || v is IDictionary)) f.SetValue(c, CopyCollection(v, map));
                }
            copy.name = src.name + "(Clone)";
            roots.Add(copy.RawTransform);
            if (copy.activeSelfFlag)
                foreach (Transform t in Subtree(copy.RawTransform).ToList())
                    if (t.go.activeInHierarchy)
                        foreach (Behaviour b in t.go.components.OfType<Behaviour>().ToList()) Wake(b);
            return copy;
        }

        // A script's list, array or dictionary: the copy gets its own, as the engine's serialization
        // gives it (objects inside the copied tree become their copies).
        static object CopyCollection(object v, Dictionary<object, object> map)
        {
            object Map(object o) { return o != null && map.TryGetValue(o, out object m) ? m : o; }
            if (v is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Map(copy.GetValue(i)), i);
                return copy;
            }
            if (v is IList list)
            {
                IList copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (object o in list) copy.Add(Map(o));
                return copy;
            }
            IDictionary dict = (IDictionary)v, made = (IDictionary)Activator.CreateInstance(v.GetType());
            foreach (DictionaryEntry e in dict) made[e.Key] = Map(e.Value);
            return made;
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            GameObject g = new GameObject(src.name, false);
            map[src] = g;
            g.activeSelfFlag = src.activeSelfFlag;
            g.tag = src.tag;
            Transform st = src.RawTransform, gt = g.RawTransform;
            map[st] = gt;
            gt.localPosition = st.localPosition;
            gt.localScale = st.localScale;
            gt.localRotation = st.localRotation;
            if (parent != null) { gt.parentT = parent; parent.children.Add(gt); }
            foreach (Component c in src.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                Component cc = (Component)CloneComponent(c);
                cc.go = g;
                g.components.Add(cc);
                if (cc is Behaviour b) { b.awoken = false; b.started = false; behaviours.Add(b); }
                map[c] = cc;
            }
            foreach (Transform child in st.children) CopyTree(child.go, gt, map);
            return g;
        }

        static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        static object CloneComponent(Component c) { return memberwise.Invoke(c, null); }

        // ---- frames and scenes

        public static float Time { get { return time; } }

        /// <summary>Loads a scene now: every object not kept across loads goes, then the scene table builds it.</summary>
        public static void LoadScene(string name)
        {
            foreach (Transform t in roots.ToList())
                if (!t.go.keep) DestroyNow(t.go);
            Application.loadedLevelName = name;
            Debug.Log("scene " + name);
            BuildScene(() => SceneBuilder?.Invoke(name));
        }

        /// <summary>Runs a script's part of the frame; what it throws is logged and the frame goes on, as in the engine.</summary>
        public static void Safe(Action action)
        {
            try { action(); }
            catch (Exception e) { Debug.LogError(e); }
        }

        /// <summary>Runs one frame: Start, Update, coroutines, Invoke, LateUpdate, then destroys and scene loads.</summary>
        public static void Step()
        {
            Input.BeginFrame();
            RunStarts();
            foreach (Behaviour b in behaviours.ToList())
                if (b.started && !b.destroyed && b.enabled && b.go.activeInHierarchy) Safe(() => Call(b, "Update", null, false));
            foreach (Coroutine co in coroutines.ToList())
                if (!co.stopped && !co.done && coroutines.Contains(co) && co.owner && Ready(co)) Safe(() => Advance(co));
            foreach (Timer t in invokes.ToList())
            {
                if (time < t.due - 0.0001f || !invokes.Contains(t)) continue;
                invokes.Remove(t);
                if (t.owner) Safe(() => Invoke(t.owner, t.method, null));
            }
            foreach (Behaviour b in behaviours.ToList())
                if (b.started && !b.destroyed && b.enabled && b.go.activeInHierarchy) Safe(() => Call(b, "LateUpdate", null, false));
            EndFrame();
            time += FrameTime;
            frame++;
        }

        /// <summary>The pending Starts, which run before a frame's Update and before any input reaches the scripts.</summary>
        public static void RunStarts()
        {
            // A component whose Destroy is pending (destroyed in its first frame) never gets Start.
            foreach (Behaviour b in behaviours.ToList())
                if (!b.started && b.awoken && !b.destroyed && !toDestroy.Contains(b) && b.enabled && b.go.activeInHierarchy)
                {
                    b.started = true;
                    Safe(() => Call(b, "Start", null, false));
                }
        }

        /// <summary>The end of a frame: deferred destroys, then a requested scene load.</summary>
        public static void EndFrame()
        {
            foreach (var later in destroyLater.Where(d => time >= d.Value - 0.0001f).ToList())
            {
                destroyLater.Remove(later);
                Destroy(later.Key);
            }
            while (toDestroy.Count > 0)
            {
                Object[] now = toDestroy.ToArray();
                toDestroy.Clear();
                foreach (Object o in now) DestroyNow(o);
            }
            if (pendingScene != null)
            {
                string scene = pendingScene;
                AsyncOperation op = pendingAsync;
                pendingScene = null;
                pendingAsync = null;
                LoadScene(scene);
                if (op != null) op.Finish();
            }
        }

        /// <summary>Sends a message to every script of every object in the scenes, prefabs' aside (the phone leaving, OnApplicationPause).</summary>
        public static void Broadcast(string method, object arg)
        {
            foreach (Behaviour b in behaviours.ToList())
                if (!b.destroyed && b.awoken && b is MonoBehaviour) Call(b, method, arg, true);
        }
    }
}
