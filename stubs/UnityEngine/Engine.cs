// A stand-in for the Unity engine: the host's frame loop. One call runs one frame of 0.02 s in the
// order of Unity's player loop, and calls the scripts' private messages by name, as Unity does.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;

namespace UnityEngine
{
    public static class Engine
    {
        const float Step = 0.02f;

        // Host: the game time, in seconds.
        public static float time { get; private set; }

        internal static readonly List<GameObject> objects = new();
        static readonly List<(IEnumerator routine, float wake, int frame)> routines = new();
        static HashSet<(Collider, Collider)> touching = new();
        static int frame;

        // Host: runs one frame.
        public static void Frame()
        {
            frame++;
            foreach (var script in Live<MonoBehaviour>().Where(s => !s.started))
            {
                script.started = true;
                Send(script, "Start");
            }
            foreach (var script in Live<MonoBehaviour>()) Send(script, "FixedUpdate");
            foreach (var agent in Live<NavMeshAgent>()) agent.Walk(Step);
            Contacts();
            foreach (var script in Live<MonoBehaviour>()) Send(script, "Update");
            time = frame * Step;
            // A routine waits at least to the next frame; the small margin keeps float sums on time.
            foreach (var r in routines.ToList())
                if (r.frame < frame && time >= r.wake - 0.0001f && routines.Remove(r)) Run(r.routine);
        }

        // Host: empties the scene for a fresh start.
        public static void Reset()
        {
            Unload();
            frame = 0;
            time = 0;
            Input.held.Clear();
            Input.mousePosition = default;
            Application.hasQuit = false;
            SceneManagement.SceneManager.loadedScene = null;
        }

        internal static void Unload()
        {
            objects.Clear();
            routines.Clear();
            touching.Clear();
        }

        internal static List<T> Live<T>() where T : Component =>
            objects.SelectMany(o => o.components.OfType<T>()).ToList();

        // Runs the routine to its next yield and keeps it until its wait has passed.
        internal static void Run(IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), frame));
        }

        static void Contacts()
        {
            var colliders = Live<Collider>();
            HashSet<(Collider, Collider)> now = new();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (colliders[i].Overlaps(colliders[j])) now.Add((colliders[i], colliders[j]));
            foreach (var (a, b) in now.Union(touching).ToList())
            {
                bool was = touching.Contains((a, b)), still = now.Contains((a, b));
                if (a.isTrigger || b.isTrigger)
                {
                    string message = !was ? "OnTriggerEnter" : still ? "OnTriggerStay" : "OnTriggerExit";
                    Send(a.gameObject, message, b);
                    Send(b.gameObject, message, a);
                }
                else if (!was)
                {
                    Send(a.gameObject, "OnCollisionEnter", new Collision { collider = b });
                    Send(b.gameObject, "OnCollisionEnter", new Collision { collider = a });
                }
            }
            touching = now;
        }

        static void Send(GameObject target, string message, object other)
        {
            foreach (var script in target.components.OfType<MonoBehaviour>().ToList())
                Send(script, message, other);
        }

        // Objects of an unloaded scene get no more calls.
        static void Send(MonoBehaviour script, string message, params object[] args)
        {
            if (!objects.Contains(script.gameObject)) return;
            script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(script, args);
        }
    }
}
