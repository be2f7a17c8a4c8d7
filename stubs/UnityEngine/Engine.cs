// Stand-in for the Unity engine's player loop: behaviour lifecycle, messages, coroutines, frames,
// cloning, destroying and scene loading. Not part of Unity's API: the host program (example/) and
// the tests drive it. Written for this project.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Object> destroying = new List<Object>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<int, string> sceneNames = new Dictionary<int, string>();
        static HashSet<long> touching = new HashSet<long>();
        static string pendingScene;
        static bool building;
        static int frameCount;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public int frame;
            public double resumeAt;
            public bool done;
        }

        /// <summary>Registers the code that builds a scene, as Unity's scene file would.</summary>
        public static void AddScene(int index, string name, Action build)
        {
            sceneNames[index] = name;
            builders[name] = build;
        }

        /// <summary>Removes every object and timer, as a fresh start of the player.</summary>
        public static void Reset()
        {
            foreach (GameObject item in objects) item.destroyed = true;
            foreach (MonoBehaviour behaviour in behaviours) behaviour.destroyed = true;
            objects.Clear();
            behaviours.Clear();
            routines.Clear();
            destroying.Clear();
            touching.Clear();
            pendingScene = null;
            Time.now = 0;
            Time.deltaTime = 0;
            Time.timeScale = 1;
        }

        /// <summary>Loads a scene now, outside a frame.</summary>
        public static void Load(int index)
        {
            pendingScene = sceneNames[index];
            LoadPending();
        }

        internal static void RequestScene(int index) { pendingScene = sceneNames[index]; }

        internal static void RequestScene(string name) { pendingScene = name; }

        /// <summary>All components of a type on active objects, in creation order.</summary>
        public static List<T> FindAll<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject item in objects)
            {
                if (!item.activeInHierarchy) continue;
                foreach (Component component in item.components)
                {
                    if (component is T) found.Add((T)component);
                }
            }
            return found;
        }

        /// <summary>Runs one frame of the given length in seconds.</summary>
        public static void Frame(float seconds)
        {
            frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.now += Time.deltaTime;
            List<MonoBehaviour> live = behaviours.FindAll(behaviour => behaviour.live);
            foreach (MonoBehaviour behaviour in live)
            {
                if (behaviour.live && !behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start", null, false);
                }
            }
            // FixedUpdate runs exactly once per frame, with the frame's deltaTime, unlike Unity,
            // which calls it zero or more times per frame on a fixed timestep.
            Each(live, "FixedUpdate");
            Triggers();
            Each(live, "Update");
            foreach (Routine routine in routines.ToArray())
            {
                if (!routine.done && routine.frame < frameCount && Time.now >= routine.resumeAt) Step(routine);
            }
            routines.RemoveAll(routine => routine.done);
            Each(live, "LateUpdate");
            foreach (Object item in destroying.ToArray()) DestroyNow(item);
            destroying.Clear();
            LoadPending();
            Input.EndFrame();
        }

        static void Each(List<MonoBehaviour> live, string message)
        {
            foreach (MonoBehaviour behaviour in live)
            {
                if (behaviour.live) Call(behaviour, message, null, false);
            }
        }

        static void LoadPending()
        {
            if (pendingScene == null) return;
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject item in objects.ToArray())
            {
                if (!Root(item).kept) DestroyNow(item);
            }
            Action build;
            if (!builders.TryGetValue(name, out build))
            {
                Debug.Log("Scene '" + name + "' has no builder: the scene is empty");
                return;
            }
            building = true;
            try { build(); }
            finally { building = false; }
            foreach (MonoBehaviour behaviour in behaviours.ToArray()) Refresh(behaviour);
        }

        internal static GameObject Root(Object item)
        {
            Component component = item as Component;
            Transform top = component != null ? component.transform : ((GameObject)item).transform;
            while (top.parent != null) top = top.parent;
            return top.gameObject;
        }

        // Awake and OnEnable when a behaviour becomes active and enabled, OnDisable when it stops.
        internal static void Refresh(GameObject item)
        {
            if (building) return;
            foreach (Component component in item.components.ToArray())
            {
                MonoBehaviour behaviour = component as MonoBehaviour;
                if (behaviour != null) Refresh(behaviour);
            }
            foreach (Transform child in item.transform.children.ToArray()) Refresh(child.gameObject);
        }

        internal static void Refresh(MonoBehaviour behaviour)
        {
            if (building) return;
            bool live = !behaviour.destroyed && behaviour.gameObject.activeInHierarchy && behaviour.enabled;
            if (live == behaviour.live) return;
            behaviour.live = live;
            if (live)
            {
                if (!behaviour.awoken)
                {
                    behaviour.awoken = true;
                    Call(behaviour, "Awake", null, false);
                }
                if (behaviour.live) Call(behaviour, "OnEnable", null, false);
            }
            else
            {
                // Disabling only the behaviour also stops its coroutines here, unlike Unity, where
                // coroutines stop when the GameObject is deactivated or destroyed but keep running
                // when just the behaviour is disabled.
                StopRoutines(behaviour);
                Call(behaviour, "OnDisable", null, false);
            }
        }

        internal static object Call(MonoBehaviour target, string methodName, object value, bool hasValue)
        {
            MethodInfo method = FindMethod(target.GetType(), methodName, hasValue);
            if (method == null) return null;
            object[] arguments = method.GetParameters().Length == 0 ? null : new object[] { value };
            // An exception thrown by a message reaches the caller of Frame, unlike Unity, which
            // logs it and goes on with the rest of the frame.
            return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }

        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

        static MethodInfo FindMethod(Type type, string methodName, bool hasValue)
        {
            MethodInfo found;
            if (methods.TryGetValue((type, methodName, hasValue), out found)) return found;
            for (Type current = type; current != null && current != typeof(MonoBehaviour); current = current.BaseType)
            {
                foreach (MethodInfo method in current.GetMethods(BindingFlags.Instance | BindingFlags.Public
                    | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    int count = method.GetParameters().Length;
                    if (method.Name != methodName || count > 1) continue;
                    if (found == null || (count == 1) == hasValue) found = method;
                }
            }
            methods[(type, methodName, hasValue)] = found;
            return found;
        }

        internal static void Send(GameObject target, string methodName, object value, bool hasValue, bool requireReceiver)
        {
            bool received = false;
            foreach (Component component in target.components.ToArray())
            {
                MonoBehaviour behaviour = component as MonoBehaviour;
                if (behaviour == null || FindMethod(behaviour.GetType(), methodName, hasValue) == null) continue;
                received = true;
                Call(behaviour, methodName, value, hasValue);
            }
            if (!received && requireReceiver)
            {
                // Unity reports a missing receiver as an error; here it is a plain log line.
                Debug.Log("SendMessage " + methodName + " has no receiver on " + target.name + "!");
            }
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator steps)
        {
            Routine routine = new Routine { owner = owner, steps = steps };
            routines.Add(routine);
            Step(routine);
        }

        static void Step(Routine routine)
        {
            if (!routine.steps.MoveNext())
            {
                routine.done = true;
                return;
            }
            WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
            routine.frame = frameCount;
            // Any yielded value other than WaitForSeconds is treated like null and resumes on the
            // next frame, whereas Unity gives other yield instructions, such as a nested
            // Coroutine, waits of their own.
            routine.resumeAt = wait == null ? 0 : Time.now + wait.seconds;
        }

        internal static void StopRoutines(MonoBehaviour owner)
        {
            foreach (Routine routine in routines)
            {
                if (routine.owner == (object)owner) routine.done = true;
            }
        }

        internal static void Destroy(Object item) { destroying.Add(item); }

        // Type tests rather than null comparisons: a destroyed object already compares equal to null.
        static void DestroyNow(Object item)
        {
            if (item.destroyed) return;
            item.destroyed = true;
            if (item is GameObject gameObject)
            {
                foreach (Transform child in gameObject.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component part in gameObject.components.ToArray()) DestroyNow(part);
                gameObject.transform.SetParent(null);
                objects.Remove(gameObject);
            }
            else if (item is Component component)
            {
                component.gameObject.components.Remove(component);
                // A destroyed behaviour gets OnDisable but never OnDestroy, which Unity also
                // calls.
                if (component is MonoBehaviour behaviour)
                {
                    Refresh(behaviour);
                    behaviours.Remove(behaviour);
                }
            }
        }

        /// <summary>The enabled colliders on active objects: the only ones physics counts.</summary>
        internal static List<Collider> Colliders() { return FindAll<Collider>().FindAll(collider => collider.enabled); }

        // Trigger colliders that start to overlap another collider send OnTriggerEnter to both objects.
        static void Triggers()
        {
            List<Collider> colliders = Colliders();
            HashSet<long> now = new HashSet<long>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Only OnTriggerEnter is sent, and a pair counts without any Rigidbody,
                    // whereas Unity also sends OnTriggerStay and OnTriggerExit and needs a
                    // Rigidbody on one of the two objects.
                    if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject || !a.Touches(b)) continue;
                    long key = Math.Min(a.id, b.id) * 0x100000000L + Math.Max(a.id, b.id);
                    now.Add(key);
                    if (touching.Contains(key)) continue;
                    Send(a.gameObject, "OnTriggerEnter", b, true, false);
                    Send(b.gameObject, "OnTriggerEnter", a, true, false);
                }
            }
            touching = now;
        }

        // Clones a hierarchy with its components' public fields; references into the original
        // hierarchy are pointed at the clone's own parts.
        internal static Object Clone(Object original)
        {
            GameObject top = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            bool wasBuilding = building;
            building = true;
            GameObject copy = CloneTree(top, null, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                Component from = pair.Key as Component;
                if (from == null || from is Transform) continue;
                // Only public instance fields are copied, unlike Unity, which also copies private
                // fields marked SerializeField and leaves out fields marked NonSerialized.
                foreach (FieldInfo field in from.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    if (!typeof(Delegate).IsAssignableFrom(field.FieldType)) field.SetValue(pair.Value, Remap(field.GetValue(from), map));
                }
            }
            copy.name = top.name + "(Clone)";
            copy.transform.localPosition = top.transform.position;
            copy.transform.localRotation = top.transform.rotation;
            building = wasBuilding;
            Refresh(copy);
            return map[original];
        }

        static GameObject CloneTree(GameObject from, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(from.name);
            copy.SetActive(from.activeSelf);
            copy.transform.SetParent(parent);
            copy.transform.localPosition = from.transform.localPosition;
            copy.transform.localRotation = from.transform.localRotation;
            copy.transform.localScale = from.transform.localScale;
            map[from] = copy;
            map[from.transform] = copy.transform;
            foreach (Component component in from.components)
            {
                if (component is Transform) continue;
                Component part = (Component)Activator.CreateInstance(component.GetType());
                copy.Attach(part);
                map[component] = part;
            }
            foreach (Transform child in from.transform.children) CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object item = value as Object;
            Object mapped;
            if ((object)item != null) return map.TryGetValue(item, out mapped) ? mapped : item;
            Array array = value as Array;
            if (array != null)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            IList list = value as IList;
            if (list != null && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object entry in list) copy.Add(Remap(entry, map));
                return copy;
            }
            return value;
        }
    }
}
