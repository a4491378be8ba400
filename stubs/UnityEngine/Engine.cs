// Stand-in for the Unity engine's player loop: the frame loop that the example and the tests call to
// let game time pass. Each frame runs Update, then due invokes and coroutines, then due destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public string name;
            public double at;
        }

        public static List<GameObject> objects = new List<GameObject>();
        internal static List<Routine> routines = new List<Routine>();
        private static List<(Object obj, double at)> doomed = new List<(Object obj, double at)>();

        public static void Run(float seconds)
        {
            // Time passes here in fixed 0.02-second frames, rounded up, so Run(1.01f) makes 51
            // frames; in Unity, frame lengths vary.
            for (int i = 0; i < Math.Ceiling(seconds * 50); i++)
            {
                Tick(0.02f);
            }
        }

        public static void Tick(float dt)
        {
            Time.deltaTime = dt * Time.timeScale;
            Time.now += Time.deltaTime;
            Routine[] due = routines.Where(r => Time.now >= r.at).ToArray();
            foreach (GameObject g in objects.Where(o => o.activeInHierarchy).ToArray())
            {
                foreach (MonoBehaviour m in g.GetComponents<MonoBehaviour>())
                {
                    // This stub never sends Start, unlike Unity, which calls Start once on each
                    // behaviour before its first Update; only Awake and OnEnable are sent, from
                    // Enable.
                    Call(m, "Update");
                }
            }
            foreach (Routine r in due.Where(r => routines.Contains(r)))
            {
                if (r.routine == null)
                {
                    routines.Remove(r);
                    Call(r.owner, r.name);
                }
                else
                {
                    Step(r);
                }
            }
            foreach (var d in doomed.Where(d => Time.now >= d.at).ToArray())
            {
                doomed.Remove(d);
                Remove(d.obj);
            }
        }

        // Unloads the scene: every object is destroyed and time starts again.
        public static void Clear()
        {
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            routines.Clear();
            doomed.Clear();
            Time.now = 0;
        }

        internal static void Start(MonoBehaviour owner, IEnumerator routine, string name)
        {
            Routine r = new Routine { owner = owner, routine = routine, name = name };
            routines.Add(r);
            Step(r);
        }

        private static void Step(Routine r)
        {
            if (!r.routine.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            r.at = Time.now + (r.routine.Current is WaitForSeconds w ? w.seconds : 0);
        }

        internal static object Call(object target, string method)
        {
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return m?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        internal static void Activate(GameObject g, bool on)
        {
            foreach (Component c in g.components.ToArray())
            {
                if (on)
                {
                    Enable(c);
                }
                else if (c is MonoBehaviour m)
                {
                    Call(m, "OnDisable");
                    routines.RemoveAll(r => ReferenceEquals(r.owner, m) && r.routine != null);
                }
            }
            foreach (Transform t in g.transform.children.ToArray())
            {
                if (t.gameObject.activeSelf)
                {
                    Activate(t.gameObject, on);
                }
            }
        }

        internal static void Enable(Component c)
        {
            if (c is MonoBehaviour m)
            {
                if (!m.awoken)
                {
                    m.awoken = true;
                    Call(m, "Awake");
                }
                Call(m, "OnEnable");
            }
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj)
            {
                doomed.Add((obj, Time.now + t));
            }
        }

        /// <summary>
        /// No OnDestroy message is sent here, unlike Unity; OnDisable still comes through
        /// SetActive(false).
        /// </summary>
        private static void Remove(Object obj)
        {
            if (obj is GameObject g && g)
            {
                g.SetActive(false);
                foreach (Transform t in g.transform.children.ToArray())
                {
                    Remove(t.gameObject);
                }
                g.transform.parent = null;
                objects.Remove(g);
                foreach (Component c in g.components)
                {
                    c.destroyed = true;
                    routines.RemoveAll(r => ReferenceEquals(r.owner, c));
                }
            }
            obj.destroyed = true;
        }
    }

    public static class Time
    {
        internal static double now;

        public static float time => (float)now;

        public static float deltaTime { get; internal set; }

        public static float timeScale { get; set; } = 1f;
    }
}
