// Stand-in for the engine's navigation and the TMPro, Cinemachine and A* Pathfinding packages (not
// the packages themselves): agents walk in straight lines, as this world has no obstacles.
// See README.md and ../shared/engine.md.
using UnityEngine;

namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position;
    }

    /// <summary>Walks toward SetDestination's point; stops within stoppingDistance or while isStopped.</summary>
    public class NavMeshAgent : MonoBehaviour
    {
        public float speed = 3.5f, stoppingDistance, radius = 0.5f;
        public bool autoBraking = true, updateRotation = true, isStopped, hasPath;
        public Vector3 destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }
        /// <summary>Nothing is ever in the way.</summary>
        public bool Raycast(Vector3 targetPosition, out NavMeshHit hit)
        {
            hit = new NavMeshHit { position = targetPosition };
            return false;
        }

        void Update()
        {
            Vector3 to = destination - transform.position;
            if (!hasPath || isStopped || to.magnitude <= stoppingDistance) return;
            float step = speed * Time.deltaTime;
            transform.position = step >= to.magnitude ? destination : transform.position + to.normalized * step;
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text { get; set; }
    }
}

namespace Cinemachine
{
    public struct LensSettings
    {
        public float OrthographicSize;
    }

    public class CinemachineVirtualCamera : Behaviour
    {
        public LensSettings m_Lens = new LensSettings { OrthographicSize = 10 };
    }
}

namespace Pathfinding
{
    /// <summary>Moves toward destination at maxSpeed; desiredVelocity is the velocity it moves at.</summary>
    public class AIPath : MonoBehaviour
    {
        public float maxSpeed = 1, endReachedDistance = 0.2f;
        public Vector3 destination = new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);
        public Vector3 desiredVelocity { get; private set; }

        void Update()
        {
            Vector3 to = destination - transform.position;
            to.z = 0;
            desiredVelocity = float.IsInfinity(to.x) || to.magnitude <= endReachedDistance ? Vector3.zero : to.normalized * maxSpeed;
            Vector3 step = desiredVelocity * Time.deltaTime;
            transform.position = step.magnitude >= to.magnitude ? transform.position + to : transform.position + step;
        }
    }

    /// <summary>Sets the AIPath's destination to the target's position each frame.</summary>
    public class AIDestinationSetter : MonoBehaviour
    {
        public Transform target;

        void Update()
        {
            if (target != null) GetComponent<AIPath>().destination = target.position;
        }
    }
}
