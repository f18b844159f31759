// Stand-in for the Unity engine's physics: axis-aligned box colliders, overlap and line queries,
// and bodies that move by their velocity, with no gravity.
using System;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;
        public Vector3 size = Vector3.one;

        Vector3 Gap(Vector3 point)
        {
            var d = point - transform.position;
            return new Vector3(Math.Max(0, Math.Abs(d.x) - size.x / 2), Math.Max(0, Math.Abs(d.y) - size.y / 2), Math.Max(0, Math.Abs(d.z) - size.z / 2));
        }

        internal float Distance(Vector3 point) => Gap(point).magnitude;

        // Boxes that only share a face do not overlap.
        internal bool Overlaps(Collider other)
        {
            var d = other.transform.position - transform.position;
            var reach = (size + other.size) / 2;
            return Math.Abs(d.x) < reach.x - 1e-4f && Math.Abs(d.y) < reach.y - 1e-4f && Math.Abs(d.z) < reach.z - 1e-4f;
        }

        // Where the segment from start to end enters the box, as a fraction of the way; null if it does not.
        internal float? Entry(Vector3 start, Vector3 end)
        {
            float near = 0, far = 1;
            Vector3 low = transform.position - size / 2, high = transform.position + size / 2, way = end - start;
            for (int axis = 0; axis < 3; axis++)
            {
                float from = start[axis], step = way[axis];
                if (Math.Abs(step) < 1e-9f)
                {
                    if (from < low[axis] || from > high[axis]) return null;
                    continue;
                }
                float t1 = (low[axis] - from) / step, t2 = (high[axis] - from) / step;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near < far - 1e-5f ? near : (float?)null;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float maxAngularVelocity = 7;

        public void AddRelativeTorque(Vector3 torque, ForceMode mode) => angularVelocity += torque * Time.deltaTime;

        internal void Move()
        {
            transform.position += velocity * Time.deltaTime;
            float spin = angularVelocity.magnitude;
            if (spin > maxAngularVelocity) angularVelocity = angularVelocity * (maxAngularVelocity / spin);
        }
    }

    public enum ForceMode { Acceleration }

    public class Collision { }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            SceneManager.Colliders().Where(c => c.Distance(position) <= radius + 1e-4f).ToArray();

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (var c in SceneManager.Colliders().Where(c => c.Distance(start) > 0))
                if (c.Entry(start, end) is float t && t < nearest)
                {
                    nearest = t;
                    hitInfo.collider = c;
                }
            return hitInfo.collider != null;
        }
    }
}
