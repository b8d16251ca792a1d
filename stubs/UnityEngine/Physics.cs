// Stand-in for the Unity engine: physics. Plain: colliders and bodies keep the values the code sets, a
// character controller or a body moves its transform as told, and there is no physics scene to hit.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force }

    public enum RigidbodyConstraints { None, FreezeRotation, FreezeAll }

    public enum CollisionFlags { None }

    public class PhysicMaterial : Object { }

    public struct LayerMask
    {
        static readonly List<string> layers = new List<string> { "Default" };

        /// <summary>The project's layers are not written: "Default" is 0 and a name first asked for gets the next free layer from 8.</summary>
        public static int NameToLayer(string layerName)
        {
            if (!layers.Contains(layerName)) layers.Add(layerName);
            int index = layers.IndexOf(layerName);
            return index == 0 ? 0 : index + 7;
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public PhysicMaterial material { get; set; }

        /// <summary>The world box around the collider; a collider without a shape of its own is a point at its object.</summary>
        public Bounds bounds { get { return WorldBounds(LocalCenter, LocalSize); } }

        internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }

        internal virtual Vector3 LocalSize { get { return Vector3.zero; } }

        Bounds WorldBounds(Vector3 center, Vector3 size)
        {
            var box = new Bounds(transform.TransformPoint(center), Vector3.zero);
            Vector3 h = size * 0.5f;
            for (int i = 0; i < 8; i++)
                box.Encapsulate(transform.TransformPoint(center + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z)));
            return box;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override Vector3 LocalCenter { get { return center; } }

        internal override Vector3 LocalSize { get { return size; } }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        /// <summary>The axis of the capsule's height: 0 x, 1 y, 2 z.</summary>
        public int direction { get; set; } = 1;

        internal override Vector3 LocalCenter { get { return center; } }

        internal override Vector3 LocalSize
        {
            get
            {
                Vector3 s = Vector3.one * (radius * 2f);
                s[direction] = Mathf.Max(height, radius * 2f);
                return s;
            }
        }
    }

    public class MeshCollider : Collider { }

    /// <summary>Moves its transform as told. There is no physics scene, so nothing blocks it and it stands on ground.</summary>
    public class CharacterController : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public float slopeLimit { get; set; } = 45f;
        public float stepOffset { get; set; } = 0.3f;

        public bool isGrounded { get { return true; } }

        public CollisionFlags Move(Vector3 motion)
        {
            transform.position += motion;
            return CollisionFlags.None;
        }

        internal override Vector3 LocalCenter { get { return center; } }

        internal override Vector3 LocalSize { get { return new Vector3(radius * 2f, Mathf.Max(height, radius * 2f), radius * 2f); } }
    }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public bool useGravity { get; set; } = true;
        public bool freezeRotation { get; set; }
        public Vector3 velocity { get; set; }

        public void MovePosition(Vector3 position) { transform.position = position; }

        public void AddForce(Vector3 force, ForceMode mode) { }
    }

    public struct ContactPoint { }

    public class Collision
    {
        public ContactPoint[] contacts { get; internal set; } = new ContactPoint[0];
    }

    public struct Ray
    {
        internal Vector3 origin { get; }
        internal Vector3 direction { get; }

        internal Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
    }

    /// <summary>There is no physics scene: a ray hits nothing.</summary>
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = default(RaycastHit); return false; }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo); }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { return Raycast(ray, out hitInfo); }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Raycast(new Ray(origin, direction), out hitInfo);
        }

        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        // The layer pairs that do not collide; plain: kept, no collision is computed.
        static readonly HashSet<int> ignoredLayerPairs = new HashSet<int>();

        public static void IgnoreLayerCollision(int layer1, int layer2)
        {
            ignoredLayerPairs.Add(Mathf.Min(layer1, layer2) * 32 + Mathf.Max(layer1, layer2));
        }
    }
}
