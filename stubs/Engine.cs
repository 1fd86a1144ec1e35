// Stand-in for the Unity engine's object model (not Unity itself): Object, GameObject, Component,
// Transform, Behaviour and MonoBehaviour with their lifecycle, coroutines and Invoke, run headless
// one frame at a time by Host.Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class DisallowMultipleComponent : Attribute { }

    public class Object
    {
        internal bool destroyed;
        string objectName;
        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static implicit operator bool(Object obj) { return !ReferenceEquals(obj, null) && !obj.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && !this; }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        /// <summary>
        /// Unity writes the type with its namespace, as in "Cube (UnityEngine.GameObject)". Here
        /// only the short type name follows the object's name.
        /// </summary>
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        /// <summary>Ends the object at the end of the frame (or after t seconds), as the engine does.</summary>
        public static void Destroy(Object obj, float t)
        {
            if (!obj) return;
            Host.QueueDestroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // Unity applies DontDestroyOnLoad only to root objects and warns about any other. Here
            // an object lower down marks its whole root, so that root and everything under it
            // survive a scene load.
            if (go) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Cloner.Clone(original, parent); }
        /// <summary>
        /// worldPositionStays is ignored here. Unity keeps the clone's world position when it is
        /// true, and its position relative to the new parent when it is false.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Cloner.Clone(original, parent); }
        public static Object Instantiate(Object original) { return Cloner.Clone(original, null); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T clone = (T)Cloner.Clone(original, null);
            Transform t = clone as Transform ?? (clone as GameObject)?.transform ?? (clone as Component)?.transform;
            // Only the position is set here and the rotation argument is ignored. Unity gives the
            // clone that rotation as well.
            if (t) t.position = position;
            return clone;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Host.AllObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                    if (c is T found) return found;
            }
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool keepOnLoad;
        public int layer;
        /// <summary>
        /// Any string is accepted as a tag here. Unity throws when a tag that is not defined in its
        /// tag manager is assigned.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            Transform t = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            t.gameObject = this;
            components.Add(t);
            Host.Register(this);
            foreach (Type type in types)
                if (type != typeof(RectTransform) && type != typeof(Transform)) AddComponent(type);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfValue; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (!t.gameObject.activeSelfValue) return false;
                return !destroyed;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            bool wasActive = activeInHierarchy;
            activeSelfValue = value;
            Host.ActiveChanged(this, wasActive);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) || type == typeof(Transform))
            {
                if (type == typeof(RectTransform) && !(transform is RectTransform)) ReplaceTransform(new RectTransform());
                return transform;
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb) Host.Attach(mb);
            return c;
        }

        internal void ReplaceTransform(Transform rect)
        {
            Transform old = transform;
            rect.gameObject = this;
            rect.CopyFrom(old);
            components[0] = rect;
            if (old.parentValue != null)
            {
                int i = old.parentValue.children.IndexOf(old);
                old.parentValue.children[i] = rect;
            }
            foreach (Transform child in old.children) child.parentValue = rect;
            old.children.Clear();
            old.destroyed = true;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            foreach (GameObject go in transform.Walk())
            {
                if (!includeInactive && !go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                    if (c is T found) return found;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            foreach (GameObject go in transform.Walk())
                if (includeInactive || go.activeInHierarchy) found.AddRange(go.components.OfType<T>());
            return found.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            // Inactive objects are searched here too. Unity's default skips components on inactive
            // GameObjects.
            for (Transform t = transform; t != null; t = t.parent)
                foreach (Component c in t.gameObject.components)
                    if (c is T found) return found;
            return default(T);
        }

        public static GameObject Find(string name)
        {
            // Only whole names are compared. A path such as "Canvas/Panel", which Unity follows
            // down the hierarchy, finds nothing here unless some object carries that exact name.
            foreach (GameObject go in Host.AllObjects())
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        public bool CompareTag(string value) { return tag == value; }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToArray())
            {
                // A message that no component answers is dropped silently here. Unity's default,
                // SendMessageOptions.RequireReceiver, logs an error for it.
                MethodInfo m = Host.FindMethod(c.GetType(), methodName, value == null ? 0 : 1);
                if (m != null) m.Invoke(c, value == null ? null : new[] { value });
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
        public bool CompareTag(string value) { return gameObject.tag == value; }
        public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        internal bool enabledValue = true;

        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                if (this is MonoBehaviour mb) Host.EnabledChanged(mb);
            }
        }

        public bool isActiveAndEnabled { get { return enabledValue && gameObject.activeInHierarchy; } }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>A running coroutine: a stack of enumerators and what the top one waits for.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal float resumeAt;
        internal object waitingOn;
        internal int lastFrame = -1;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            root = routine;
            stack.Push(routine);
        }

        internal bool Ready
        {
            get
            {
                if (waitingOn is Coroutine c) return c.done;
                if (waitingOn is AsyncOperation op) return op.isDone;
                return Time.time >= resumeAt;
            }
        }

        /// <summary>Runs the coroutine until it yields something that makes it wait, or ends.</summary>
        internal void Advance()
        {
            lastFrame = Time.frameCount;
            waitingOn = null;
            resumeAt = float.MinValue;
            try { Run(); }
            catch (Exception e)
            {
                // As the engine does, an exception ends the coroutine and is logged.
                done = true;
                Debug.LogException(e);
            }
        }

        void Run()
        {
            while (!done && stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                if (!top.MoveNext())
                {
                    stack.Pop();
                    if (stack.Count == 0) done = true;
                    continue;
                }
                object yielded = top.Current;
                if (yielded is IEnumerator nested) { stack.Push(nested); continue; }
                if (yielded is WaitForSeconds wait) resumeAt = Time.time + wait.seconds;
                else if (yielded is Coroutine || yielded is AsyncOperation) waitingOn = yielded;
                return;
            }
            done = true;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal readonly List<Host.PendingInvoke> invokes = new List<Host.PendingInvoke>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // Unity refuses to start a coroutine on an inactive GameObject and logs an error. Here
            // the coroutine runs anyway: it takes its first step at once and is resumed in later
            // frames.
            Coroutine co = new Coroutine(this, routine);
            coroutines.Add(co);
            co.Advance();
            if (co.done) coroutines.Remove(co);
            return co;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)Host.FindMethod(GetType(), methodName, 0).Invoke(this, null));
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine co in coroutines.Where(c => c.root == routine || c.stack.Contains(routine)).ToList()) Stop(co);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) Stop(routine);
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in coroutines.ToList()) Stop(co);
        }

        void Stop(Coroutine co)
        {
            co.done = true;
            coroutines.Remove(co);
        }

        public void Invoke(string methodName, float time) { Host.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { invokes.Clear(); }
        public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.method == methodName); }
        public bool IsInvoking(string methodName) { return invokes.Any(i => i.method == methodName); }
        public bool IsInvoking() { return invokes.Count > 0; }

        public static void print(object message) { Debug.Log(message); }
    }

    /// <summary>
    /// The frame loop that the engine would run: the host (the start or a test) calls Step for each
    /// frame. It keeps every live object, calls the lifecycle methods, resumes coroutines, fires
    /// Invoke calls and ends destroyed objects at the end of the frame.
    /// </summary>
    public static class Host
    {
        internal class PendingInvoke
        {
            public string method;
            public float at;
            public float repeat;
        }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        /// <summary>The length of one frame in seconds, unscaled.</summary>
        public static float FrameTime = 1f / 30f;

        /// <summary>Called at the point of each frame where the engine handles input and OnGUI.</summary>
        public static event Action BeforeUpdate;

        /// <summary>Called after every Update of the frame, where engine-driven systems (tweens) step.</summary>
        public static event Action AfterUpdate;

        static readonly Queue<Event> guiEvents = new Queue<Event>();

        /// <summary>True while a view is built as a prefab asset: its objects are not in the scene and do not wake.</summary>
        internal static bool building;

        internal static void Register(GameObject go) { if (!building) objects.Add(go); }

        /// <summary>Queues a mouse event for OnGUI in the next frame, as the player delivers input.</summary>
        public static void SendGuiEvent(EventType type, Vector2 mousePosition)
        {
            guiEvents.Enqueue(new Event { type = type, mousePosition = mousePosition });
        }

        /// <summary>Calls a one-argument message on every live behaviour of the object.</summary>
        internal static void Send(GameObject go, string message, object arg)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                if (mb && mb.isActiveAndEnabled) Call(mb, message, arg);
        }
        internal static IEnumerable<GameObject> AllObjects() { return objects.Where(o => !o.destroyed).ToList(); }
        public static IEnumerable<GameObject> Roots() { return AllObjects().Where(o => o.transform.parent == null); }
        public static IEnumerable<MonoBehaviour> Behaviours() { return behaviours.Where(b => b).ToList(); }

        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            string key = type.FullName + ":" + name + ":" + argCount;
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount);
            methods[key] = found;
            return found;
        }

        internal static object Call(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, args.Length);
            if (m == null) return null;
            try
            {
                object result = m.Invoke(mb, args.Length == 0 ? null : args);
                if (result is IEnumerator routine && (name == "Start" || name == "OnEnable")) mb.StartCoroutine(routine);
                return result;
            }
            catch (TargetInvocationException e)
            {
                // As the engine does, an exception in a message is logged and the frame goes on.
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static void Attach(MonoBehaviour mb)
        {
            if (building) return;
            behaviours.Add(mb);
            if (mb.gameObject.activeInHierarchy) Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb && mb.enabledValue && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (!mb.gameObject.activeInHierarchy) return;
            if (mb.enabledValue) Wake(mb);
            else Call(mb, "OnDisable");
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            bool nowActive = go.activeInHierarchy;
            if (wasActive == nowActive) return;
            foreach (GameObject child in go.transform.Walk().ToList())
            {
                if (child != go && !child.activeSelfValue) continue;
                foreach (MonoBehaviour mb in child.components.OfType<MonoBehaviour>().ToList())
                {
                    if (nowActive) Wake(mb);
                    else
                    {
                        mb.StopAllCoroutines();
                        if (mb.awoken && mb.enabledValue) Call(mb, "OnDisable");
                    }
                }
            }
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
        {
            mb.invokes.Add(new PendingInvoke { method = method, at = Time.time + time, repeat = repeat });
        }

        internal static void QueueDestroy(Object obj, float t)
        {
            destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToList()) EndComponent(c, go.activeInHierarchy);
                go.transform.SetParent(null);
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                // Unity refuses to destroy a Transform and logs an error. Here the whole
                // GameObject is destroyed instead.
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                EndComponent(c, c.gameObject.activeInHierarchy);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void EndComponent(Component c, bool active)
        {
            if (c is MonoBehaviour mb)
            {
                mb.StopAllCoroutines();
                mb.CancelInvoke();
                if (active && mb.awoken && mb.enabledValue) Call(mb, "OnDisable");
                if (mb.awoken) Call(mb, "OnDestroy");
                behaviours.Remove(mb);
            }
            c.destroyed = true;
        }

        /// <summary>Runs one frame of the given unscaled length (FrameTime by default).</summary>
        public static void Step(float seconds = -1f)
        {
            if (seconds < 0) seconds = FrameTime;
            Time.Advance(seconds);
            List<MonoBehaviour> live = behaviours.ToList();
            foreach (MonoBehaviour mb in live)
            {
                if (mb && mb.isActiveAndEnabled && mb.awoken && !mb.started)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
            BeforeUpdate?.Invoke();
            Physics2D.Step();
            // Here only queued mouse events reach OnGUI, with one call per event, and before
            // Update. Unity calls OnGUI late in the frame, after rendering, and also sends Layout
            // and Repaint events every frame.
            while (guiEvents.Count > 0)
            {
                Event.current = guiEvents.Dequeue();
                foreach (MonoBehaviour mb in live)
                    if (mb && mb.isActiveAndEnabled && mb.started) Call(mb, "OnGUI");
                Event.current = null;
            }
            foreach (MonoBehaviour mb in live)
            {
                if (!mb) continue;
                foreach (PendingInvoke pi in mb.invokes.ToList())
                {
                    if (!mb || Time.time < pi.at || !mb.invokes.Contains(pi)) continue;
                    if (pi.repeat > 0) pi.at += pi.repeat; else mb.invokes.Remove(pi);
                    // An Invoke that names a method that does not exist is dropped here without
                    // any message. Unity logs that the method could not be called.
                    Call(mb, pi.method);
                }
            }
            foreach (MonoBehaviour mb in live)
                if (mb && mb.isActiveAndEnabled && mb.started) Call(mb, "Update");
            AfterUpdate?.Invoke();
            foreach (MonoBehaviour mb in live)
            {
                if (!mb) continue;
                foreach (Coroutine co in mb.coroutines.ToList())
                {
                    if (co.done || co.lastFrame == Time.frameCount || !co.Ready) continue;
                    co.Advance();
                    if (co.done) mb.coroutines.Remove(co);
                }
            }
            foreach (MonoBehaviour mb in live)
                if (mb && mb.isActiveAndEnabled && mb.started) Call(mb, "LateUpdate");
            foreach (KeyValuePair<Object, float> d in destroyQueue.ToList())
            {
                if (d.Value > Time.time) continue;
                destroyQueue.Remove(d);
                DestroyNow(d.Key);
            }
            SceneManagement.SceneManager.LoadPending();
        }

        /// <summary>Ends every object, as leaving the player does; the host calls it between runs.</summary>
        public static void Reset()
        {
            foreach (GameObject go in Roots().ToList()) DestroyNow(go);
            destroyQueue.Clear();
            Time.timeScale = 1f;
        }

        /// <summary>Sends OnApplicationFocus to every live behaviour, as the player does on a focus change.</summary>
        public static void Focus(bool hasFocus)
        {
            foreach (MonoBehaviour mb in behaviours.ToList())
                if (mb && mb.isActiveAndEnabled) Call(mb, "OnApplicationFocus", hasFocus);
        }

        /// <summary>Ends the objects of the current scene, keeping those marked DontDestroyOnLoad.</summary>
        internal static void UnloadScene()
        {
            foreach (GameObject go in Roots().Where(r => !r.keepOnLoad).ToList()) DestroyNow(go);
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }
}
