// Stand-in for the Unity engine's physics, plain boxes: not the engine's code, only what src/ calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Every query scans all live colliders as world axis-aligned boxes, where Unity tests each
    /// collider's exact shape; a body's step applies only gravity and landing, while Unity runs a
    /// full physics simulation.
    /// </summary>
    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

    public enum ForceMode { VelocityChange }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public abstract class Collider : Component
    {
        public bool isTrigger;

        /// <summary>The world axis-aligned box around the collider.</summary>
        public abstract Bounds bounds { get; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        public override Bounds bounds =>
            Bounds.Around(transform.TransformPoint(center), transform.rotation, Vector3.Scale(size, transform.lossyScale) * 0.5f);
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) =>
            Raycast(origin, direction, out _, maxDistance, layerMask);

        // The nearest box the ray meets; a box that holds the origin is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            foreach (Collider c in OnLayers(layerMask))
            {
                // A rotated box is tested by its world axis-aligned bounds, so a ray can hit a
                // corner region that Unity's exact box test would miss.
                Bounds b = c.bounds;
                if (b.Contains(origin)) continue;
                float near = 0f, far = maxDistance;
                for (int i = 0; i < 3; i++)
                {
                    if (MathF.Abs(d[i]) < 1e-6f)
                    {
                        if (origin[i] < b.min[i] || origin[i] > b.max[i]) far = -1f;
                        continue;
                    }
                    float t1 = (b.min[i] - origin[i]) / d[i], t2 = (b.max[i] - origin[i]) / d[i];
                    near = MathF.Max(near, MathF.Min(t1, t2));
                    far = MathF.Min(far, MathF.Max(t1, t2));
                }
                if (near <= far && (hitInfo.collider == null || near < hitInfo.distance))
                    hitInfo = new RaycastHit { collider = c, point = origin + d * near, distance = near };
            }
            return hitInfo.collider != null;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) =>
            OnLayers(layerMask).Where(c =>
            {
                Bounds b = c.bounds;
                Vector3 closest = position;
                for (int i = 0; i < 3; i++) closest[i] = Mathf.Clamp(closest[i], b.min[i], b.max[i]);
                return (closest - position).sqrMagnitude <= radius * radius;
            }).ToArray();

        // The query box's own axis-aligned box is tested.
        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            Bounds box = Bounds.Around(center, orientation, halfExtents);
            return OnLayers(layerMask)
                .Where(c => !(c.isTrigger && queryTriggerInteraction == QueryTriggerInteraction.Ignore) && c.bounds.Intersects(box))
                .ToArray();
        }

        // Transforms are read as they are, so there is nothing to sync.
        public static void SyncTransforms() { }

        static IEnumerable<Collider> OnLayers(int layerMask) => Engine.Live<Collider>().Where(c => (layerMask & 1 << c.gameObject.layer) != 0);
    }

    public class Rigidbody : Component
    {
        public Vector3 linearVelocity;

        // VelocityChange adds to the velocity whatever the mass.
        public void AddForce(Vector3 force, ForceMode mode) => linearVelocity += force;

        // Gravity, then the move, coming to rest on top of the first collider below that is not its own.
        internal void Step()
        {
            // Only landing from above is resolved: sideways and upward moves pass through other
            // colliders, whereas Unity stops a body at them.
            linearVelocity.y -= 9.81f * Time.deltaTime;
            Vector3 move = linearVelocity * Time.deltaTime;
            Collider own = GetComponent<Collider>();
            Bounds b = own != null ? own.bounds : new Bounds(transform.position, Vector3.zero);
            float floor = b.min.y + move.y;
            bool landed = false;
            foreach (Collider c in Engine.Live<Collider>())
            {
                Bounds o = c.bounds;
                if (c.gameObject == gameObject || c.isTrigger || o.max.y > b.min.y + 1e-3f || o.max.y < floor
                    || o.min.x >= b.max.x || o.max.x <= b.min.x || o.min.z >= b.max.z || o.max.z <= b.min.z) continue;
                floor = o.max.y;
                landed = true;
            }
            if (landed)
            {
                move.y = floor - b.min.y;
                linearVelocity.y = 0f;
            }
            transform.position += move;
        }
    }
}
