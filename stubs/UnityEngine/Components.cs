// Stands in for Unity's engine (physics, animation, audio and navigation components): not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Behaviour
    {
        public bool isTrigger;
    }

    /// <summary>The one collider shape here: a sphere round the object's position.</summary>
    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public enum ForceMode
    {
        Impulse
    }

    /// <summary>Moves its object by velocity each frame; no gravity.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;

        public void AddForce(Vector3 force, ForceMode mode) => velocity += force / mass;
    }

    /// <summary>Keeps its parameters; a trigger is kept as the value 1.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public void SetFloat(string name, float value) => parameters[name] = value;

        public float GetFloat(string name) => parameters.GetValueOrDefault(name);

        public void SetTrigger(string name) => parameters[name] = 1;
    }

    /// <summary>There is no sound device: nothing is played.</summary>
    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
        }
    }
}

namespace UnityEngine.AI
{
    /// <summary>No navigation mesh: the agent moves straight toward its destination.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public bool isStopped;
        Vector3? destination;

        public float remainingDistance => destination.HasValue ? Vector3.Distance(transform.position, destination.Value) : 0;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        internal void Move(float deltaTime)
        {
            if (!isStopped && destination.HasValue)
            {
                float step = System.Math.Min(speed * deltaTime, remainingDistance);
                transform.position += (destination.Value - transform.position).normalized * step;
            }
        }
    }
}
