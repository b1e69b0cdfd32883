// Stand-in for Unity's physics: Rigidbody, colliders as upright boxes in world space, gravity, landing on what is below, and enter messages.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;

        // mass 1, applied over one fixed step
        public void AddForce(float x, float y, float z)
        {
            velocity = velocity + new Vector3(x, y, z) * Time.deltaTime;
        }
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        /// <summary>
        /// Every collider is treated as an axis-aligned box here. Rotation and scale are ignored,
        /// and a capsule becomes a box with its height along y, unlike Unity's true shapes.
        /// </summary>
        internal abstract Vector3 Offset { get; }
        internal abstract Vector3 Size { get; }
        internal Vector3 Middle => transform.position + Offset;
        internal Vector3 Min => Middle - Size * 0.5f;
        internal Vector3 Max => Middle + Size * 0.5f;

        internal Rigidbody Body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() is Rigidbody body)
                        return body;
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
        internal override Vector3 Offset => center;
        internal override Vector3 Size => size;
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2;
        internal override Vector3 Offset => center;
        internal override Vector3 Size => new Vector3(radius * 2, height, radius * 2);
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    static class Physics
    {
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>
        /// Only downward landing on non-trigger colliders is resolved, and only enter messages are
        /// sent. Unity also pushes bodies apart sideways and sends stay and exit messages.
        /// </summary>
        internal static void Step()
        {
            float dt = Time.deltaTime;
            List<Collider> colliders = Host.Live<Collider>().Where(c => c.enabled).ToList();
            foreach (Rigidbody body in Host.Live<Rigidbody>().ToList())
            {
                body.velocity.y -= 9.81f * dt;
                body.transform.position = body.transform.position + body.velocity * dt;
                foreach (Collider own in colliders.Where(c => c.Body == body))
                    foreach (Collider below in colliders.Where(c => !c.isTrigger && c.Body != body))
                        if (body.velocity.y < 0 && Overlap(own, below) && own.Middle.y > below.Max.y)
                        {
                            body.transform.position = body.transform.position + new Vector3(0, below.Max.y - own.Min.y, 0);
                            body.velocity.y = 0;
                        }
            }

            var now = new HashSet<(Collider, Collider)>();
            foreach (Collider a in colliders.Where(c => c.Body != null))
                foreach (Collider b in colliders)
                    if (b.Body != a.Body && Overlap(a, b) && !now.Contains((b, a)))
                        now.Add((a, b));
            foreach (var (a, b) in now.Where(p => !touching.Contains(p) && !touching.Contains((p.Item2, p.Item1))).ToList())
            {
                Enter(a, b);
                Enter(b, a);
            }
            touching = now;
        }

        // touching counts
        static bool Overlap(Collider a, Collider b)
        {
            const float e = 1e-4f;
            Vector3 aMin = a.Min, aMax = a.Max, bMin = b.Min, bMax = b.Max;
            return aMin.x <= bMax.x + e && bMin.x <= aMax.x + e
                && aMin.y <= bMax.y + e && bMin.y <= aMax.y + e
                && aMin.z <= bMax.z + e && bMin.z <= aMax.z + e;
        }

        static void Enter(Collider self, Collider other)
        {
            if (self.isTrigger || other.isTrigger)
                Host.Message(self.gameObject, "OnTriggerEnter", other);
            else
                Host.Message(self.gameObject, "OnCollisionEnter", new Collision { gameObject = other.gameObject });
        }
    }
}
