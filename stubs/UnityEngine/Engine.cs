// Stand-in for the Unity engine's player loop. The host builds a level's objects, then calls
// Step to run frames: OnEnable/OnDisable as things switch on and off, Start, Update, Invokes,
// coroutines, animators and agents, OnGUI and the frame's destroys. Reset clears it all.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Pending
        {
            public readonly MonoBehaviour owner;
            public readonly string name;
            public readonly double at;
            public Pending(MonoBehaviour owner, string name, float delay) { this.owner = owner; this.name = name; at = Time.now + delay; }
        }

        class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator body;
            public double wakeAt;
            public AsyncOperation operation;
            public int frame;
            public bool done;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static readonly List<AsyncOperation> operations = new List<AsyncOperation>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
        static int frameCount;
        // Waits end on the frame that reaches them, whatever the rounding of the frame times.
        const double Epsilon = 1e-5;

        public static void Reset()
        {
            objects.Clear();
            invokes.Clear();
            operations.Clear();
            routines.Clear();
            destroys.Clear();
            frameCount = 0;
            Time.now = 0;
            Time.deltaTime = 0f;
            Time.realtimeSinceStartup = 0f;
            Time.timeScale = 1f;
            Input.axes.Clear();
            Input.mousePosition = Vector3.zero;
            Input.mouseButtonDown = false;
            Application.loadedLevel = 0;
            Application.platform = RuntimePlatform.LinuxPlayer;
            Application.loader = null;
            Screen.width = 1920;
            Screen.height = 1080;
            GUI.color = Color.white;
            GUI.drawn.Clear();
            Debug.logs.Clear();
        }

        // How many coroutines are still waiting to resume.
        public static int Waiting { get { return routines.FindAll(r => !r.done).Count; } }

        // A GameObject kept as an asset, outside the running scene: Instantiate copies it.
        public static GameObject Prefab(string name)
        {
            GameObject g = new GameObject(name);
            g.isAsset = true;
            return g;
        }

        // Runs frames of deltaTime seconds for the given span.
        public static void Run(float seconds, float deltaTime = 0.02f)
        {
            for (float t = 0f; t < seconds - 1e-4f; t += deltaTime) Step(deltaTime);
        }

        public static void Step(float seconds)
        {
            frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.now += Time.deltaTime;
            Time.realtimeSinceStartup += seconds;

            List<MonoBehaviour> scripts = Live<MonoBehaviour>();
            foreach (MonoBehaviour b in scripts)
            {
                if (b.started || !b.isActiveAndEnabled) continue;
                b.started = true;
                IEnumerator routine = Call(b, "Start", null) as IEnumerator;
                if (routine != null) StartRoutine(b, routine, null);
            }
            foreach (MonoBehaviour b in scripts)
                if (b.isActiveAndEnabled) Call(b, "Update", null);

            // With the 1e-5 tolerance, a wait or Invoke can end that much early, unlike Unity; for
            // example, five 0.02 s frames sum to just under 0.1 s and still end a 0.1 s wait.
            foreach (Pending p in invokes.FindAll(p => p.at <= Time.now + Epsilon))
            {
                invokes.Remove(p);
                if (p.owner) Call(p.owner, p.name, null);
            }
            foreach (Routine r in routines.ToArray())
                if (!r.done && r.frame < frameCount && r.wakeAt <= Time.now + Epsilon && (r.operation == null || r.operation.isDone)) Advance(r);
            routines.RemoveAll(r => r.done);

            foreach (UnityEngine.AI.NavMeshAgent agent in Live<UnityEngine.AI.NavMeshAgent>()) agent.Tick(Time.deltaTime);
            foreach (Animator animator in Live<Animator>()) animator.Tick(Time.deltaTime);
            foreach (AsyncOperation operation in operations.ToArray()) operation.Tick();

            GUI.drawn.Clear();
            foreach (MonoBehaviour b in Live<MonoBehaviour>()) Call(b, "OnGUI", null);

            foreach (KeyValuePair<Object, double> d in destroys.FindAll(d => d.Value <= Time.now + Epsilon))
            {
                destroys.Remove(d);
                DestroyNow(d.Key);
            }
            Input.mouseButtonDown = false;
        }

        static List<T> Live<T>() where T : Behaviour
        {
            List<T> found = new List<T>();
            foreach (GameObject g in objects.ToArray())
                foreach (Component c in g.components.ToArray())
                    if (c is T b && b.isActiveAndEnabled) found.Add(b);
            return found;
        }

        // Calls OnEnable/OnDisable on the behaviours under root whose on/off state changed, and
        // stops the coroutines of those whose object went inactive or was destroyed.
        internal static void Sync(GameObject root)
        {
            foreach (Component c in root.components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b == null || b.live == b.isActiveAndEnabled) continue;
                b.live = !b.live;
                if (!(b is MonoBehaviour m)) continue;
                Call(m, b.live ? "OnEnable" : "OnDisable", null);
                if (!b.live && (b.destroyed || !root.activeInHierarchy)) StopRoutines(m, null);
            }
            foreach (Transform child in root.transform.children.ToArray()) Sync(child.gameObject);
        }

        static MethodInfo Find(Type type, string name)
        {
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
            methods[key] = found;
            return found;
        }

        // Calls a script's method by name, as Unity's messages do; an exception is logged, not thrown.
        internal static object Call(MonoBehaviour target, string name, object value)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null) return null;
            try
            {
                return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
                return null;
            }
        }

        internal static bool Send(GameObject target, string name, object value)
        {
            if (!target.activeInHierarchy) return false;
            bool received = false;
            foreach (Component c in target.components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b == null || Find(b.GetType(), name) == null) continue;
                received = true;
                IEnumerator routine = Call(b, name, value) as IEnumerator;
                if (routine != null) StartRoutine(b, routine, name);
            }
            return received;
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body, string name)
        {
            Routine r = new Routine { owner = owner, name = name, body = body };
            routines.Add(r);
            Advance(r);
            // The returned Coroutine is a new, empty handle that is not linked to the routine,
            // unlike Unity's, which identifies the coroutine it started.
            return new Coroutine();
        }

        static void Advance(Routine r)
        {
            bool more;
            try { more = r.body.MoveNext(); }
            catch (Exception e) { Debug.LogError(e); more = false; }
            if (!more) { r.done = true; return; }
            r.frame = frameCount;
            // Any other yielded value, including the Coroutine from a nested StartCoroutine or a
            // WaitForEndOfFrame, resumes on the next frame, unlike Unity, which waits for the
            // nested coroutine or for the end of the frame.
            WaitForSeconds wait = r.body.Current as WaitForSeconds;
            r.wakeAt = wait == null ? 0 : Time.now + wait.seconds;
            r.operation = r.body.Current as AsyncOperation;
        }

        internal static void StopRoutines(MonoBehaviour owner, string name)
        {
            foreach (Routine r in routines)
                if (r.owner == (object)owner && (name == null || r.name == name)) r.done = true;
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            destroys.Add(new KeyValuePair<Object, double>(obj, Time.now + delay));
        }

        static void DestroyNow(Object obj)
        {
            if (!obj) return;
            Component c = obj as Component;
            if (c != null)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                if (c is Behaviour b && b.live && b is MonoBehaviour m) { b.live = false; Call(m, "OnDisable", null); StopRoutines(m, null); }
                return;
            }
            GameObject g = (GameObject)obj;
            MarkDestroyed(g);
            Sync(g);
            if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
        }

        static void MarkDestroyed(GameObject g)
        {
            g.destroyed = true;
            objects.Remove(g);
            foreach (Component c in g.components) c.destroyed = true;
            foreach (Transform child in g.transform.children) MarkDestroyed(child.gameObject);
        }

        // Instantiate: copies the object with its children and components, fields and all;
        // references to objects inside the copied tree point at their copies.
        internal static T Clone<T>(T original) where T : Object
        {
            GameObject source = original is GameObject g ? g : ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, null, copies);
            copy.name = source.name + "(Clone)";
            foreach (Object o in copies.Values)
            {
                if (!(o is MonoBehaviour)) continue;
                for (Type t = o.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        Object value = f.GetValue(o) as Object;
                        Object replacement;
                        // Only fields that hold an Object directly are remapped; a Transform[] or
                        // a list of objects in the tree still points at the originals, unlike
                        // Unity, which also remaps references inside serialized arrays and lists.
                        if (!ReferenceEquals(value, null) && copies.TryGetValue(value, out replacement)) f.SetValue(o, replacement);
                    }
            }
            Sync(copy);
            return (T)copies[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(source.name, false);
            copy.tag = source.tag;
            copy.active = source.activeSelf;
            copies[source] = copy;
            Transform t = source.transform.CopyUnder(parent);
            copy.Attach(t);
            copies[source.transform] = t;
            for (int i = 1; i < source.components.Count; i++)
            {
                Component c = source.components[i].Copy();
                copy.Attach(c);
                copies[source.components[i]] = c;
            }
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, t, copies);
            return copy;
        }
    }
}
