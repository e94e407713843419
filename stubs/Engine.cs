// Stand-in for the Unity engine's player loop: the host calls Engine.Run to let game time pass.
// Not Unity's code. Each frame calls, by reflection as Unity does, Start, FixedUpdate, the trigger
// messages, Update, the due Invokes and coroutines, LateUpdate and OnGUI on the active components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float frameTime = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();

        class Timer
        {
            public double due;
            public Action action;
            public Component owner;
        }

        static readonly List<Timer> timers = new List<Timer>();
        static readonly HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();
        static double clock;

        /// <summary>
        /// Runs frames until the given span of game time has passed.
        /// </summary>
        public static void Run(float seconds)
        {
            double end = clock + seconds - frameTime / 2;
            int frames = 0;
            // A time scale of zero lets no game time pass; the frames are still bounded.
            while (clock < end && frames++ < seconds / frameTime * 100)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            Time.deltaTime = frameTime * Time.timeScale;
            clock += Time.deltaTime;
            Time.time = (float)clock;

            foreach (MonoBehaviour script in Scripts())
            {
                if (!script.started && Running(script))
                {
                    script.started = true;
                    Call(script, "Start");
                }
            }
            // FixedUpdate runs once in every frame here, even at a time scale of zero, unlike
            // Unity, which runs it in fixed steps of scaled time, zero or several times a frame,
            // and not at all at zero scale.
            CallAll("FixedUpdate");
            Triggers();
            CallAll("Update");
            foreach (Timer timer in timers.FindAll(t => t.due <= clock))
            {
                timers.Remove(timer);
                if (ReferenceEquals(timer.owner, null) || !timer.owner.destroyed)
                {
                    timer.action();
                }
            }
            CallAll("LateUpdate");
            GUI.drawn.Clear();
            CallAll("OnGUI");
            Input.EndFrame();
        }

        /// <summary>
        /// Empties the scene and the prefabs, and starts game time at zero.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                Object.Destroy(go);
            }
            objects.Clear();
            timers.Clear();
            touching.Clear();
            Resources.Clear();
            Input.touches.Clear();
            GUI.drawn.Clear();
            clock = 0;
            Time.time = 0;
            Time.timeScale = 1f;
        }

        internal static void Schedule(float delay, Action action, Component owner = null)
        {
            Timer timer = new Timer();
            timer.due = clock + delay;
            timer.action = action;
            timer.owner = owner;
            timers.Add(timer);
        }

        /// <summary>
        /// Runs a coroutine up to its next yield; a WaitForSeconds resumes it after that time, any
        /// other yield in the next frame. It stops with its owner's object.
        /// </summary>
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (owner.destroyed || !owner.gameObject.live)
            {
                return;
            }
            bool more;
            try
            {
                more = routine.MoveNext();
            }
            catch (Exception e)
            {
                Report(owner, "coroutine", e);
                return;
            }
            if (more)
            {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                Schedule(wait == null ? 0f : wait.seconds, delegate { Resume(owner, routine); }, owner);
            }
        }

        static bool Running(MonoBehaviour script)
        {
            return !script.destroyed && script.enabled && script.gameObject.live;
        }

        static List<MonoBehaviour> Scripts()
        {
            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            foreach (GameObject go in objects)
            {
                if (go.live)
                {
                    foreach (Component component in go.components)
                    {
                        if (component is MonoBehaviour)
                        {
                            scripts.Add((MonoBehaviour)component);
                        }
                    }
                }
            }
            return scripts;
        }

        static void CallAll(string message)
        {
            foreach (MonoBehaviour script in Scripts())
            {
                if (script.started && Running(script))
                {
                    Call(script, message);
                }
            }
        }

        internal static IEnumerable<Collider> Colliders()
        {
            List<Collider> colliders = new List<Collider>();
            foreach (GameObject go in objects)
            {
                if (go.live)
                {
                    foreach (Component component in go.components)
                    {
                        Collider collider = component as Collider;
                        if (collider != null && collider.enabled)
                        {
                            colliders.Add(collider);
                        }
                    }
                }
            }
            return colliders;
        }

        /// <summary>
        /// Colliders are spheres. A pair with a trigger that overlaps gets OnTriggerEnter, then
        /// OnTriggerStay each frame, and OnTriggerExit once it parts while both are still there.
        /// Colliders under one Rigidbody do not meet.
        /// </summary>
        static void Triggers()
        {
            List<Collider> colliders = new List<Collider>(Colliders());
            HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody body = a.attachedRigidbody;
                    // No Rigidbody is needed here for a trigger pair to meet, unlike Unity, which
                    // sends trigger messages only when at least one of the two colliders has a
                    // Rigidbody.
                    if ((a.isTrigger || b.isTrigger) && (body == null || body != b.attachedRigidbody)
                        && Vector3.Distance(a.transform.position, b.transform.position) <= a.overlapRadius + b.overlapRadius)
                    {
                        now.Add(new KeyValuePair<Collider, Collider>(a, b));
                    }
                }
            }
            foreach (KeyValuePair<Collider, Collider> pair in touching)
            {
                if (!now.Contains(pair) && pair.Key.gameObject.live && pair.Value.gameObject.live)
                {
                    SendTrigger("OnTriggerExit", pair.Key, pair.Value);
                }
            }
            foreach (KeyValuePair<Collider, Collider> pair in now)
            {
                if (pair.Key.gameObject.live && pair.Value.gameObject.live && pair.Key.enabled && pair.Value.enabled)
                {
                    SendTrigger(touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter", pair.Key, pair.Value);
                }
            }
            touching.Clear();
            touching.UnionWith(now);
        }

        static void SendTrigger(string message, Collider a, Collider b)
        {
            Receive(message, a, b);
            Receive(message, b, a);
        }

        static void Receive(string message, Collider self, Collider other)
        {
            List<GameObject> receivers = new List<GameObject>();
            receivers.Add(self.gameObject);
            Rigidbody body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject)
            {
                receivers.Add(body.gameObject);
            }
            foreach (GameObject go in receivers)
            {
                foreach (Component component in go.components.ToArray())
                {
                    if (component is MonoBehaviour && !component.destroyed)
                    {
                        Call(component, message, other);
                    }
                }
            }
        }

        internal static void AwakeTree(GameObject go)
        {
            if (!go.live)
            {
                return;
            }
            foreach (Component component in go.components.ToArray())
            {
                Awake(component);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                AwakeTree(child.gameObject);
            }
        }

        internal static void Awake(Component component)
        {
            if (!component.awoken)
            {
                component.awoken = true;
                Call(component, "Awake");
            }
        }

        /// <summary>
        /// Calls the method of that name, of any access, that takes the given arguments; false
        /// when the component has none. A script's exception is printed and the game goes on.
        /// </summary>
        public static bool Call(Component target, string methodName, params object[] args)
        {
            MethodInfo method = Find(target.GetType(), methodName, args.Length);
            if (method == null)
            {
                return false;
            }
            ParameterInfo[] parameters = method.GetParameters();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] is GameObject && parameters[i].ParameterType == typeof(Transform))
                {
                    args[i] = ((GameObject)args[i]).transform;
                }
                else if (args[i] is IConvertible && !parameters[i].ParameterType.IsInstanceOfType(args[i]))
                {
                    args[i] = Convert.ChangeType(args[i], parameters[i].ParameterType, CultureInfo.InvariantCulture);
                }
            }
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Report(target, methodName, e.InnerException);
            }
            return true;
        }

        static void Report(Component target, string methodName, Exception e)
        {
            Console.WriteLine(e.GetType().Name + " in " + target.GetType().Name + "." + methodName + ": " + e.Message);
        }

        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        static MethodInfo Find(Type type, string methodName, int arguments)
        {
            string key = type.FullName + "." + methodName + "/" + arguments;
            MethodInfo found;
            if (methods.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (method.Name == methodName && method.GetParameters().Length == arguments)
                    {
                        found = method;
                        break;
                    }
                }
            }
            methods[key] = found;
            return found;
        }

        /// <summary>
        /// Instantiate: a deep copy of the object's tree with "(Clone)" added to its name. The
        /// copies' fields that pointed inside the tree point at the copies; lists and arrays are
        /// copied, other references shared.
        /// </summary>
        internal static Object Copy(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject can be copied here, and a component passed as original throws an
            // InvalidCastException, unlike Unity, which copies the component's object and returns
            // the copied component.
            GameObject source = (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            AwakeTree(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.SetActiveRaw(source.activeSelf);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component component in source.components)
            {
                if (!(component is Transform))
                {
                    Component made = (Component)Activator.CreateInstance(component.GetType(), true);
                    made.gameObject = copy;
                    copy.components.Add(made);
                    map[component] = made;
                }
            }
            foreach (Transform child in source.transform.children)
            {
                CopyTree(child.gameObject, map).transform.SetParentRaw(copy.transform);
            }
            return copy;
        }

        static void CopyFields(Object source, Object copy, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Every instance field is copied here, private ones too, unlike Unity, which
                    // copies only serialized fields and leaves the rest at their initial values.
                    if (!field.IsInitOnly)
                    {
                        field.SetValue(copy, CopyValue(field.GetValue(source), map));
                    }
                }
            }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            Object unityObject = value as Object;
            Object mapped;
            if (!ReferenceEquals(unityObject, null))
            {
                return map.TryGetValue(unityObject, out mapped) ? mapped : value;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copied = (Array)array.Clone();
                for (int i = 0; i < copied.Length; i++)
                {
                    copied.SetValue(CopyValue(copied.GetValue(i), map), i);
                }
                return copied;
            }
            if (value is IList)
            {
                // Lists are copied shallowly here, so references inside them are not remapped to
                // the copies, unlike Unity, which remaps serialized references inside lists as
                // well.
                return Activator.CreateInstance(value.GetType(), value);
            }
            return value;
        }
    }
}
