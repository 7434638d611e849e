// Stand-in for the Unity engine's player loop: the driver a host program uses to register scenes, run
// frames and deliver keys, contacts and triggers. It follows the engine's documented order of messages;
// the scenes themselves are built in code by the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs the scripts from code: a host registers scene builders, Start loads one, and Run or
    /// Step advances whole frames, each taking fixed steps with physics, then Update, coroutines
    /// and LateUpdate, and lastly any level load requested during the frame. Objects, coroutines,
    /// trigger pairs and keys are static state shared by every call until Reset clears it. Input
    /// calls run pending Starts before they deliver anything.
    /// </summary>
    public static class Engine
    {
        /// <summary>
        /// Fixed steps here are the same 1/60 s as a frame. In Unity the fixed step is set apart
        /// from the frame length, with a default of 0.02 s.
        /// </summary>
        public const float FrameTime = 1f / 60;

        static readonly List<Action> scenes = new List<Action>();
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<GameObject, GameObject>> triggers = new List<KeyValuePair<GameObject, GameObject>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
        static int frame;
        static int pendingLevel = -1;
        static float fixedClock;
        internal static bool building;

        public static int levelCount { get { return scenes.Count; } }

        /// <summary>Every live object, in the scene or kept, active or not; prefabs left out.</summary>
        public static IEnumerable<GameObject> Objects { get { return objects.Where(o => o.inScene).ToList(); } }

        /// <summary>Registers the builder of the next scene.</summary>
        public static void AddScene(Action build) { scenes.Add(build); }

        /// <summary>An object kept out of the scene, to be copied by Instantiate; never found or run.</summary>
        public static GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name);
            go.prefab = true;
            return go;
        }

        /// <summary>Loads a scene at once, as the player does at its start (no OnLevelWasLoaded then).</summary>
        public static void Start(int level) { LoadNow(level, false); }

        public static void PressKey(KeyCode key)
        {
            RunPendingStarts();
            keysPressed.Add(key);
        }

        public static void LoadPrefs(string path) { PlayerPrefs.Load(path); }

        /// <summary>Forgets all objects, scenes, prefs, time and input.</summary>
        public static void Reset()
        {
            foreach (GameObject o in objects.ToArray()) Destroy(o);
            objects.Clear();
            Everyplay.Reset();
            scenes.Clear();
            coroutines.Clear();
            triggers.Clear();
            keysDown.Clear();
            keysPressed.Clear();
            frame = 0;
            pendingLevel = -1;
            fixedClock = 0;
            building = false;
            Time.Reset();
            Application.loadedLevel = 0;
            PlayerPrefs.Load(null);
            Random.seed = 0;
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameTime - 0.001);
            for (int i = 0; i < frames; i++) Step();
        }

        /// <summary>One frame: fixed steps with physics, Update, coroutines, LateUpdate, then a
        /// requested scene load.</summary>
        public static void Step()
        {
            frame++;
            keysDown.Clear();
            keysDown.UnionWith(keysPressed);
            keysPressed.Clear();
            Time.Advance(FrameTime);
            RunPendingStarts();
            fixedClock += Time.deltaTime;
            while (fixedClock >= FrameTime * 0.999f)
            {
                fixedClock -= FrameTime;
                Time.deltaTime = FrameTime;
                Broadcast("FixedUpdate", null);
                PhysicsStep();
                ResumeCoroutines(true);
            }
            Time.deltaTime = FrameTime * Time.timeScale;
            RunPendingStarts();
            Broadcast("Update", null);
            ResumeCoroutines(false);
            Broadcast("LateUpdate", null);
            if (pendingLevel >= 0) LoadNow(pendingLevel, true);
        }

        /// <summary>The ball's contact with a wall; none for a kinematic body or a trigger, as in the
        /// engine. Returns whether it was made.</summary>
        public static bool Collide(GameObject a, GameObject b, Vector2 point)
        {
            RunPendingStarts();
            // Only OnCollisionEnter2D is sent here, once per call and with a single contact point.
            // Unity also sends OnCollisionStay2D while contact lasts and OnCollisionExit2D when it
            // ends.
            if (a.rigidbody2D.isKinematic || a.collider2D.isTrigger) return false;
            a.SendMessage("OnCollisionEnter2D", new Collision2D(b, point));
            b.SendMessage("OnCollisionEnter2D", new Collision2D(a, point));
            return true;
        }

        /// <summary>One enter per entry: false when other is already inside.</summary>
        public static bool TriggerEnter(GameObject trigger, GameObject other)
        {
            RunPendingStarts();
            if (Inside(trigger, other)) return false;
            triggers.Add(new KeyValuePair<GameObject, GameObject>(trigger, other));
            SendTrigger("OnTriggerEnter2D", trigger, other);
            return true;
        }

        /// <summary>False when other is not inside.</summary>
        public static bool TriggerExit(GameObject trigger, GameObject other)
        {
            RunPendingStarts();
            if (!Inside(trigger, other)) return false;
            triggers.RemoveAll(p => p.Key == trigger && p.Value == other);
            SendTrigger("OnTriggerExit2D", trigger, other);
            return true;
        }

        static bool Inside(GameObject trigger, GameObject other) { return triggers.Exists(p => p.Key == trigger && p.Value == other); }

        static void SendTrigger(string message, GameObject trigger, GameObject other)
        {
            trigger.SendMessage(message, other.GetComponent<Collider2D>());
            other.SendMessage(message, trigger.GetComponent<Collider2D>());
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static void RequestLevel(int level) { pendingLevel = level; }

        /// <summary>Destroys what is not kept, builds the scene, then Awake, OnEnable and
        /// OnLevelWasLoaded; Start follows before the first Update.</summary>
        static void LoadNow(int level, bool loadedMessage)
        {
            pendingLevel = -1;
            foreach (GameObject go in objects.ToArray())
                if (!go.transform.root.gameObject.kept) Destroy(go);
            objects.RemoveAll(o => o.destroyed);
            triggers.Clear();
            Application.loadedLevel = level;
            int first = objects.Count;
            building = true;
            scenes[level]();
            building = false;
            foreach (GameObject go in objects.Skip(first).ToList())
                if (go.inScene && go.activeInHierarchy && !go.awoken) AwakeObject(go);
            if (loadedMessage) Broadcast("OnLevelWasLoaded", level);
        }

        static void Destroy(GameObject go)
        {
            if (go.awoken && go.inScene)
            {
                foreach (MonoBehaviour script in go.components.OfType<MonoBehaviour>().ToList())
                {
                    if (script.enabled && go.activeInHierarchy) Call(script, "OnDisable", null);
                    Call(script, "OnDestroy", null);
                }
            }
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            coroutines.RemoveAll(c => c.owner.gameObject == go);
        }

        internal static void AwakeObject(GameObject go)
        {
            go.awoken = true;
            foreach (MonoBehaviour script in go.components.OfType<MonoBehaviour>().ToList()) AwakeBehaviour(script);
        }

        internal static void AwakeBehaviour(MonoBehaviour script)
        {
            if (!script) return;
            Call(script, "Awake", null);
            if (script.enabled && script.gameObject.activeInHierarchy) Call(script, "OnEnable", null);
        }

        internal static void Activated(GameObject go)
        {
            if (!go.awoken) { AwakeObject(go); return; }
            foreach (MonoBehaviour script in go.components.OfType<MonoBehaviour>().ToList())
                if (script.enabled) Call(script, "OnEnable", null);
        }

        internal static void Deactivated(GameObject go)
        {
            foreach (MonoBehaviour script in go.components.OfType<MonoBehaviour>().ToList())
                if (script.enabled && go.awoken) Call(script, "OnDisable", null);
            foreach (Coroutine c in coroutines)
                if (c.owner.gameObject == go) c.done = true;
        }

        /// <summary>Copies an object with its children and components; references inside the copy
        /// point at the copy. Awake runs at once.</summary>
        internal static GameObject Instantiate(GameObject original, Vector3? position)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = Copy(original, map);
            copy.name = original.name + "(Clone)";
            copy.prefab = false;
            if (position.HasValue) copy.transform.position = position.Value;
            foreach (Object o in map.Values)
                if (o is Component && !(o is Transform)) Remap(o, map);
            if (!building && copy.activeInHierarchy)
                foreach (GameObject go in copy.transform.Tree())
                    if (go.activeInHierarchy) AwakeObject(go);
            return copy;
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name);
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.tag = original.tag;
            copy.active = original.active;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localEulerAngles = original.transform.localEulerAngles;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components)
            {
                if (c is Transform) continue;
                Component clone = (Component)c.ShallowCopy();
                clone.gameObject = copy;
                if (clone is MonoBehaviour) ((MonoBehaviour)clone).started = false;
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in original.transform)
            {
                GameObject childCopy = Copy(child.gameObject, map);
                childCopy.transform.parent = copy.transform;
                childCopy.transform.localPosition = child.localPosition;
                childCopy.transform.localEulerAngles = child.localEulerAngles;
            }
            return copy;
        }

        /// <summary>Points a copied component's references, and lists of them, at the copy.</summary>
        static void Remap(Object component, Dictionary<Object, Object> map)
        {
            for (Type t = component.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(component);
                    Object mapped;
                    if (value is Object && map.TryGetValue((Object)value, out mapped)) f.SetValue(component, mapped);
                    else if (value is IList && f.FieldType.IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
                    {
                        IList list = (IList)Activator.CreateInstance(value.GetType());
                        foreach (object item in (IList)value)
                            list.Add(item is Object && map.TryGetValue((Object)item, out mapped) ? mapped : item);
                        f.SetValue(component, list);
                    }
                }
            }
        }

        internal static GameObject FindActive(Func<GameObject, bool> match)
        {
            return objects.FirstOrDefault(o => !o.destroyed && o.inScene && o.activeInHierarchy && match(o));
        }

        /// <summary>Input reaches a scene only after the pending Starts of its active objects have run:
        /// each input calls this first.</summary>
        public static void RunPendingStarts()
        {
            bool again = true;
            while (again)
            {
                again = false;
                foreach (MonoBehaviour script in Scripts())
                {
                    if (script.started || !script.enabled || !script.gameObject.activeInHierarchy || !script) continue;
                    script.started = true;
                    Call(script, "Start", null);
                    again = true;
                }
            }
        }

        /// <summary>Scripts of the live, active, awakened objects, as they stand now.</summary>
        static List<MonoBehaviour> Scripts()
        {
            return objects.Where(o => !o.destroyed && o.awoken && o.inScene && o.activeInHierarchy)
                          .SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        static void Broadcast(string message, object value)
        {
            foreach (MonoBehaviour script in Scripts())
            {
                if (!script || !script.gameObject.activeInHierarchy) continue;
                if (message == "OnLevelWasLoaded" || (script.enabled && script.started)) Call(script, message, value);
            }
        }

        static void PhysicsStep()
        {
            List<GameObject> live = objects.Where(o => !o.destroyed && o.inScene && o.activeInHierarchy).ToList();
            foreach (Rigidbody2D body in live.Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b).ToList())
                body.Step(FrameTime);
            foreach (SpringJoint2D joint in live.Select(o => o.GetComponent<SpringJoint2D>()).Where(j => j && j.enabled))
                joint.Hold();
            foreach (KeyValuePair<GameObject, GameObject> pair in triggers.ToList())
                if (pair.Key && pair.Value && pair.Key.activeInHierarchy && pair.Value.activeInHierarchy)
                    SendTrigger("OnTriggerStay2D", pair.Key, pair.Value);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName, startFrame = frame };
            if (!owner.gameObject.activeInHierarchy)
            {
                Console.WriteLine("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                c.done = true;
                return c;
            }
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine c in coroutines)
                if (c.owner == owner && (methodName == null || c.methodName == methodName)) c.done = true;
        }

        static void Advance(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) { c.done = true; return; }
            }
            catch (Exception e)
            {
                c.done = true;
                LogException(e);
                return;
            }
            c.waitingFor = c.routine.Current;
            WaitForSeconds wait = c.waitingFor as WaitForSeconds;
            if (wait != null) c.resumeAt = Time.time + wait.seconds;
        }

        static void ResumeCoroutines(bool fixedStep)
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.done || !c.owner || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
                object w = c.waitingFor;
                bool ready;
                if (w is WaitForFixedUpdate) ready = fixedStep;
                else if (fixedStep) ready = false;
                else if (w is WaitForSeconds) ready = Time.time >= c.resumeAt - 1e-4f;
                else if (w is Coroutine) ready = ((Coroutine)w).done;
                else ready = c.startFrame != frame;
                if (ready) Advance(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        /// <summary>A method by name, private ones and those of base classes included.</summary>
        internal static MethodInfo Method(Type type, string name)
        {
            string key = type.FullName + "." + name;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            methods[key] = m;
            return m;
        }

        /// <summary>Sends a message to one script; an exception is logged and play goes on.</summary>
        internal static void Call(MonoBehaviour script, string message, object value)
        {
            MethodInfo m = Method(script.GetType(), message);
            if (m == null) return;
            try
            {
                m.Invoke(script, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
            }
        }

        public static void LogException(Exception e)
        {
            Console.WriteLine(e.GetType().Name + ": " + e.Message);
            string frameLine = (e.StackTrace ?? "").Split('\n').FirstOrDefault(l => l.Contains(" in ")) ?? (e.StackTrace ?? "").Split('\n')[0];
            Console.WriteLine("  " + frameLine.Trim());
        }
    }
}
