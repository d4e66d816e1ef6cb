// Stands in for Unity's engine: the player loop that the host (example/, tests) runs one frame at a time.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(GameObject target, float at)> destroyQueue = new List<(GameObject, float)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>Awake, Start and Update for enabled behaviours on active objects, then coroutines, movement,
        /// triggers, timed destroys and a pending scene load.</summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            List<MonoBehaviour> live = Live<MonoBehaviour>().ToList();
            // Awake and Start come only here, at the next frame, in two passes over the same list.
            // Unity runs Awake as soon as an active object is created or is given the component.
            foreach (MonoBehaviour b in live.Where(b => !b.awoken))
            {
                b.awoken = true;
                b.SendMessage("Awake");
            }
            foreach (MonoBehaviour b in live.Where(b => !b.started))
            {
                b.started = true;
                b.SendMessage("Start");
            }
            foreach (MonoBehaviour b in live)
            {
                if (b && b.enabled && b.gameObject.activeInHierarchy)
                {
                    b.SendMessage("Update");
                }
            }
            foreach (MonoBehaviour b in Live<MonoBehaviour>())
            {
                b.StepCoroutines();
            }
            MoveAndTrigger();
            foreach (var d in destroyQueue.Where(d => d.at <= Time.time).ToList())
            {
                destroyQueue.Remove(d);
                d.target.destroyed = true;
                objects.Remove(d.target);
            }
            SceneManager.LoadPending();
        }

        static IEnumerable<T> Live<T>() where T : Behaviour => Object.FindObjectsOfType<T>().Where(b => b.enabled);

        /// <summary>Each collider is swept from where it stood before this frame's movement, so a fast bullet
        /// cannot pass through a collider between two frames.</summary>
        static void MoveAndTrigger()
        {
            // Only enabled SphereColliders are tested, no Rigidbody is needed and only
            // OnTriggerEnter is sent. Unity tests every collider shape, needs a Rigidbody on one
            // side of the pair and also sends OnTriggerStay and OnTriggerExit.
            SphereCollider[] colliders = Live<SphereCollider>().ToArray();
            Dictionary<SphereCollider, Vector3> from = colliders.ToDictionary(c => c, c => c.transform.position);
            foreach (NavMeshAgent agent in Live<NavMeshAgent>())
            {
                agent.Move(Time.deltaTime);
            }
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
            {
                body.transform.position += body.velocity * Time.deltaTime;
            }
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    SphereCollider a = colliders[i], b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && Swept(a, b, from[a] - from[b]))
                    {
                        now.Add((a, b));
                        if (!touching.Contains((a, b)))
                        {
                            Send(a, b);
                            Send(b, a);
                        }
                    }
                }
            }
            touching = now;
        }

        /// <summary>Does a's motion relative to b, from start to where they stand now, come within both radii?</summary>
        static bool Swept(SphereCollider a, SphereCollider b, Vector3 start)
        {
            Vector3 end = a.transform.position - b.transform.position;
            Vector3 path = end - start;
            float length = path.magnitude;
            float along = length > 0 ? System.Math.Clamp(-Vector3.Dot(start, path) / (length * length), 0, 1) : 0;
            return (start + path * along).magnitude <= a.radius + b.radius;
        }

        static void Send(Collider to, Collider other)
        {
            foreach (MonoBehaviour b in to.gameObject.GetComponents<MonoBehaviour>())
            {
                if (to && b.enabled)
                {
                    b.SendMessage("OnTriggerEnter", other);
                }
            }
        }

        internal static void DestroyAll()
        {
            objects.ForEach(g => g.destroyed = true);
            objects.Clear();
            destroyQueue.Clear();
            touching.Clear();
        }
    }
}
