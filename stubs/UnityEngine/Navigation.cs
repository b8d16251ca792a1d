// Stand-in for the Unity engine: navigation. Plain: there is no baked nav mesh, so the ground is open
// everywhere: a path is the straight line to its end, a nav mesh ray is never blocked and there is no edge.
// Agents, obstacles and links keep the values the code sets; an agent moves its transform only by Warp.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum NavMeshPathStatus { PathComplete, PathPartial }

    public enum ObstacleAvoidanceType { NoObstacleAvoidance }

    public struct NavMeshHit
    {
        public Vector3 position { get; internal set; }
        public float distance { get; internal set; }
    }

    public class NavMeshPath
    {
        public Vector3[] corners { get; internal set; } = new Vector3[0];
        public NavMeshPathStatus status { get; internal set; }
    }

    public static class NavMesh
    {
        static readonly List<string> layers = new List<string> { "Default" };

        public const int AllAreas = -1;

        /// <summary>The index of a nav mesh layer by name; a name first asked for gets the next index.</summary>
        public static int GetNavMeshLayerFromName(string layerName)
        {
            if (!layers.Contains(layerName)) layers.Add(layerName);
            return layers.IndexOf(layerName);
        }

        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            path.corners = new[] { sourcePosition, targetPosition };
            path.status = NavMeshPathStatus.PathComplete;
            return true;
        }

        /// <summary>Nothing blocks the way: false, with the hit at the target.</summary>
        public static bool Raycast(Vector3 sourcePosition, Vector3 targetPosition, out NavMeshHit hit, int areaMask)
        {
            hit = new NavMeshHit { position = targetPosition, distance = Vector3.Distance(sourcePosition, targetPosition) };
            return false;
        }

        /// <summary>The open ground has no edge: false, with the hit where the search began.</summary>
        public static bool FindClosestEdge(Vector3 sourcePosition, out NavMeshHit hit, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition, distance = float.PositiveInfinity };
            return false;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public float speed { get; set; } = 3.5f;
        public float acceleration { get; set; } = 8f;
        public float angularSpeed { get; set; } = 120f;
        public bool updatePosition { get; set; } = true;
        public bool updateRotation { get; set; } = true;
        public bool autoTraverseOffMeshLink { get; set; } = true;
        public int walkableMask { get; set; } = NavMesh.AllAreas;
        public ObstacleAvoidanceType obstacleAvoidanceType { get; set; }

        public Vector3 destination { get; private set; }
        public NavMeshPath path { get; private set; } = new NavMeshPath();
        public Vector3 velocity { get { return Vector3.zero; } }
        public Vector3 nextPosition { get { return transform.position; } }
        public bool isOnOffMeshLink { get { return false; } }

        public float remainingDistance { get { return path.corners.Length == 0 ? 0f : Vector3.Distance(transform.position, destination); } }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            path = new NavMeshPath();
            return NavMesh.CalculatePath(transform.position, target, walkableMask, path);
        }

        public void Stop() { path = new NavMeshPath(); }

        public bool Warp(Vector3 newPosition)
        {
            transform.position = newPosition;
            return true;
        }
    }

    public class NavMeshObstacle : Behaviour
    {
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public bool carving { get; set; }
    }

    public class OffMeshLink : Component
    {
        public Transform startTransform { get; set; }
        public Transform endTransform { get; set; }
        public bool biDirectional { get; set; } = true;
        public bool activated { get; set; } = true;
        public bool autoUpdatePositions { get; set; }
        public int navMeshLayer { get; set; }
    }
}
