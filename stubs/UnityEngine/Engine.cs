// Part of the engine stand-in: the frame loop (Start, Update, coroutines, Invoke, trigger
// contacts, destroys), Time, yield instructions and engine messages found by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The engine's part: <see cref="Step"/> runs one frame, <see cref="Run"/> runs frames at the
    /// game's frame rate, <see cref="Reset"/> destroys every object as a scene change does.
    /// </summary>
    public static class Engine
    {
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Component> startQueue = new List<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly List<(Object obj, double due)> destroys = new List<(Object, double)>();
        static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        static double now;

        /// <summary>
        /// Exceptions thrown by engine messages, coroutines and invokes; the engine logs them and
        /// goes on, as the real one does.
        /// </summary>
        public static readonly List<Exception> errors = new List<Exception>();

        public static void Step(float dt)
        {
            // What was destroyed between frames goes before this frame starts.
            RunDestroys();
            now += dt;
            Time.time = (float)now;
            Time.deltaTime = dt;
            RunStarts();
            foreach (Component c in SceneComponents())
            {
                // Step sends only Update; Unity also sends LateUpdate after every Update and
                // FixedUpdate on its fixed time step.
                if (c.started && Live(c)) Messages.Send(c, "Update", null, false);
            }
            RunCoroutines();
            RunInvokes();
            // Contacts are checked after Update, coroutines and invokes; in Unity the physics step
            // and its trigger messages come before Update in the frame.
            Physics.Contacts(contacts);
            RunDestroys();
        }

        public static void Run(float seconds)
        {
            // With targetFrameRate at -1, each frame here lasts 1/60 s, so Run(1f) makes 60 steps
            // (t from 0 to 59/60, all below 1 - 1/120); Unity on Android and iOS runs at 30 frames
            // a second by default in that case.
            float dt = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
            for (double t = 0; t < seconds - dt / 2; t += dt) Step(dt);
        }

        /// <summary>
        /// The app goes to the background (true) or comes back (false): OnApplicationPause to every
        /// active component.
        /// </summary>
        public static void ApplicationPause(bool paused)
        {
            foreach (Component c in SceneComponents())
            {
                if (!c.destroyed && c is MonoBehaviour) Messages.Send(c, "OnApplicationPause", paused, true);
            }
        }

        public static void Reset()
        {
            foreach (GameObject go in roots.ToArray()) DestroyNow(go);
            roots.Clear();
            startQueue.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            contacts.Clear();
            errors.Clear();
            Resources.Forget();
            PlayerPrefs.Forget();
            Application.lastOpenedURL = null;
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            var list = new List<GameObject>();
            foreach (GameObject go in roots.ToArray()) Collect(go.transform, list);
            return list;
        }

        static void Collect(Transform t, List<GameObject> list)
        {
            list.Add(t.gameObject);
            foreach (Transform c in t.children) Collect(c, list);
        }

        static List<Component> SceneComponents()
        {
            var list = new List<Component>();
            foreach (GameObject go in SceneObjects())
            {
                if (go.activeInHierarchy) list.AddRange(go.components);
            }
            return list;
        }

        static bool Live(Component c)
        {
            return !c.destroyed && c.gameObject.activeInHierarchy && !(c is Behaviour b && !b.enabledFlag);
        }

        internal static void AddRoot(GameObject go)
        {
            if (go.inScene && !roots.Contains(go)) roots.Add(go);
        }

        internal static void RemoveRoot(GameObject go)
        {
            roots.Remove(go);
        }

        // ---- life cycle ----

        /// <summary>
        /// Wakes a newly active tree: Awake and OnEnable on each component in tree order, Start
        /// queued for before its first Update.
        /// </summary>
        internal static void Activate(GameObject root)
        {
            var list = new List<GameObject>();
            Collect(root.transform, list);
            foreach (GameObject go in list)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray()) Wake(c);
            }
        }

        internal static void Wake(Component c)
        {
            if (c.destroyed || !c.gameObject.activeInHierarchy) return;
            if (!c.awoken)
            {
                c.awoken = true;
                Messages.Send(c, "Awake", null, false);
            }
            if (Live(c))
            {
                Messages.Send(c, "OnEnable", null, false);
                if (!c.started && !c.startQueued)
                {
                    c.startQueued = true;
                    startQueue.Add(c);
                }
            }
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            bool isNow = go.activeInHierarchy;
            if (!go.inScene || was == isNow) return;
            if (isNow)
            {
                Activate(go);
                return;
            }
            Disable(go);
        }

        static void Disable(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c.awoken && !(c is Behaviour b && !b.enabledFlag)) Messages.Send(c, "OnDisable", null, false);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeFlag) Disable(child.gameObject);
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!b.gameObject.inScene || !b.gameObject.activeInHierarchy) return;
            if (b.enabledFlag) Wake(b);
            else if (b.awoken) Messages.Send(b, "OnDisable", null, false);
        }

        static void RunStarts()
        {
            for (int i = 0; i < startQueue.Count; i++)
            {
                Component c = startQueue[i];
                if (c.destroyed) continue;
                if (!Live(c))
                {
                    c.startQueued = false;
                    continue;
                }
                c.started = true;
                Messages.Send(c, "Start", null, false);
            }
            startQueue.Clear();
        }

        // ---- destroy ----

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (obj == null) return;
            destroys.Add((obj, now + t));
        }

        static void RunDestroys()
        {
            var due = destroys.Where(d => d.due <= now + 1e-6).ToList();
            destroys.RemoveAll(d => d.due <= now + 1e-6);
            foreach ((Object obj, double _) in due) DestroyNow(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                bool active = go.activeInHierarchy;
                if (go.transform.parent == null) roots.Remove(go);
                else go.transform.parent.children.Remove(go.transform);
                DestroyTree(go, active);
            }
            else if (obj is Component c)
            {
                EndComponent(c, c.gameObject.activeInHierarchy);
                c.gameObject.components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        static void DestroyTree(GameObject go, bool active)
        {
            foreach (Transform child in go.transform.children.ToArray())
            {
                DestroyTree(child.gameObject, active && child.gameObject.activeFlag);
            }
            foreach (Component c in go.components.ToArray()) EndComponent(c, active);
            go.destroyed = true;
        }

        static void EndComponent(Component c, bool active)
        {
            if (c.destroyed) return;
            if (active && c.awoken && !(c is Behaviour b && !b.enabledFlag)) Messages.Send(c, "OnDisable", null, false);
            if (c.awoken) Messages.Send(c, "OnDestroy", null, false);
            c.destroyed = true;
        }

        // ---- coroutines and Invoke ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var co = new Coroutine { owner = owner, methodName = methodName };
            co.stack.Push(routine);
            Advance(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine co in coroutines)
            {
                if (co.owner == owner && co.methodName == methodName) co.done = true;
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)
                {
                    co.done = true;
                    continue;
                }
                if (co.Waiting()) continue;
                Advance(co);
            }
            coroutines.RemoveAll(co => co.done);
        }

        /// <summary>
        /// Runs the coroutine up to its next yield, and sets what it waits for.
        /// </summary>
        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Report(e);
                    co.done = true;
                    return;
                }
                if (co.done) return;
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                object y = top.Current;
                co.waitUntil = 0;
                co.waitFor = null;
                if (y is WaitForSeconds w) co.waitUntil = now + w.seconds;
                else if (y is CustomYieldInstruction || y is Coroutine) co.waitFor = y;
                else if (y is IEnumerator inner)
                {
                    co.stack.Push(inner);
                    continue;
                }
                // Any other value, null included, waits only for the next coroutine pass. For a
                // routine started from Update, that pass comes later in this same Step, whereas
                // Unity resumes it after Update on the next frame. Values Unity waits on in other
                // ways, such as an AsyncOperation, also wait just one pass here.
                return;
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time)
        {
            invokes.Add((owner, method, now + time));
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == owner && i.method == method);
        }

        static void RunInvokes()
        {
            var due = invokes.Where(i => i.due <= now + 1e-6).OrderBy(i => i.due).ToList();
            invokes.RemoveAll(i => i.due <= now + 1e-6);
            foreach ((MonoBehaviour owner, string method, double _) in due)
            {
                if (!owner.destroyed) Messages.Send(owner, method, null, false);
            }
        }

        internal static void Report(Exception e)
        {
            if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
            errors.Add(e);
            Debug.LogError(e);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }

        public static float time { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public void Reset()
        {
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal double waitUntil;
        internal object waitFor;

        internal bool Waiting()
        {
            if (waitFor is CustomYieldInstruction y) return y.keepWaiting;
            if (waitFor is Coroutine c) return !c.done;
            return waitUntil > Time.time + 1e-6;
        }
    }

    /// <summary>
    /// Engine messages and SendMessage: methods found by name whatever their visibility.
    /// </summary>
    internal static class Messages
    {
        static readonly Dictionary<(Type, string, bool), MethodInfo> cache = new Dictionary<(Type, string, bool), MethodInfo>();

        internal static MethodInfo Find(Type type, string name, bool withArg)
        {
            if (cache.TryGetValue((type, name, withArg), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(object) && found == null; t = t.BaseType)
            {
                MethodInfo[] ms = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
                found = ms.FirstOrDefault(m => m.GetParameters().Length == (withArg ? 1 : 0)) ?? ms.FirstOrDefault();
            }
            cache[(type, name, withArg)] = found;
            return found;
        }

        internal static bool Send(Component c, string name, object arg, bool hasArg)
        {
            MethodInfo m = Find(c.GetType(), name, hasArg && arg != null);
            if (m == null) return false;
            object r = Call(c, m, arg);
            // Every message whose method returns an IEnumerator becomes a coroutine here, Awake
            // and Update included; Unity starts only some messages, such as Start, as coroutines
            // and refuses to for Awake or Update.
            if (r is IEnumerator routine && c is MonoBehaviour mb) Engine.StartCoroutine(mb, routine, null);
            return true;
        }

        internal static object Call(object target, MethodInfo m, object arg)
        {
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { Convert(arg, ps[0].ParameterType) };
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Engine.Report(e);
                return null;
            }
        }

        static object Convert(object arg, Type type)
        {
            if (arg == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(arg)) return arg;
            if (type.IsEnum) return Enum.Parse(type, arg.ToString());
            return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
        }
    }
}
