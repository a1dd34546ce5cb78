// Stand-in for the Unity engine's navigation agent, written from what the game's scripts call:
// there is no navigation mesh; the agent walks straight toward its destination.
using System;

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float acceleration = 8f;
        public float stoppingDistance;
        Vector3 destination;
        bool has_destination;

        public Vector3 velocity { get; private set; }

        public bool SetDestination(Vector3 target)
        {
            if (!enabled || !gameObject.activeInHierarchy)
            {
                Debug.LogError("\"SetDestination\" can only be called on an active agent.");
                return false;
            }
            destination = target;
            has_destination = true;
            return true;
        }

        /// <summary>An agent enabled again has no destination, as Unity's does, and stays where it is put.</summary>
        internal override void engine_enable() => has_destination = false;

        internal override void engine_disable() => velocity = Vector3.zero;

        /// <summary>Moves at speed toward the destination, faces its way, and stops at the stopping distance.</summary>
        internal void step(float dt)
        {
            velocity = Vector3.zero;
            if (!has_destination)
            {
                return;
            }
            Vector3 to = destination - transform.position;
            float distance = to.magnitude;
            float move = Math.Min(speed * dt, distance - stoppingDistance);
            if (move <= 1e-5f)
            {
                return;
            }
            Vector3 dir = to / distance;
            transform.position = transform.position + dir * move;
            velocity = dir * (move / dt);
            if (Math.Abs(dir.x) + Math.Abs(dir.z) > 1e-4f)
            {
                transform.rotation = Quaternion.LookRotation(new Vector3(dir.x, 0, dir.z));
            }
        }
    }
}
