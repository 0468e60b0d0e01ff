// Stand-in for the Unity engine's 2D physics (UnityEngine): plain. Bodies move by their velocity at the
// fixed step, colliders are circles, and two colliders that start to overlap, one of them on a body,
// get OnTriggerEnter2D if either is a trigger, else OnCollisionEnter2D. No gravity, no solving.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        float angle;

        public float rotation
        {
            get { return angle; }
            set { angle = value; transform.rotation = Quaternion.Euler(0f, 0f, value); }
        }

        /// <summary>ForceMode2D.Force on a body of mass 1: the change of velocity over one fixed step.</summary>
        public void AddForce(Vector2 force) { velocity += force * Time.fixedDeltaTime; }

        public void MoveRotation(float angle) { rotation = angle; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }
        internal virtual float Radius { get { return 0f; } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override float Radius
        {
            get
            {
                Vector3 scale = transform.TransformPoint(Vector3.right) - transform.position;
                return radius * scale.magnitude;
            }
        }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
    }

    public struct LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        public static int NameToLayer(string layerName)
        {
            if (!names.Contains(layerName)) names.Add(layerName);
            return names.IndexOf(layerName);
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string layerName in layerNames) mask |= 1 << NameToLayer(layerName);
            return mask;
        }
    }

    public static class Physics2D
    {
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Clear() { touching.Clear(); }

        static IEnumerable<Collider2D> Colliders()
        {
            return Host.SceneObjects.SelectMany(go => go.components.OfType<Collider2D>())
                .Where(c => c.isActiveAndEnabled);
        }

        internal static void Simulate(float step)
        {
            List<GameObject> scene = Host.SceneObjects.Where(go => go.activeInHierarchy).ToList();
            foreach (Rigidbody2D body in scene.SelectMany(go => go.components.OfType<Rigidbody2D>()).ToArray())
                body.transform.position += (Vector3)(body.velocity * step);

            var colliders = scene.SelectMany(go => go.components.OfType<Collider2D>()).Where(c => c.enabled)
                .Select((c, index) => new { collider = c, index, body = c.attachedRigidbody, at = (Vector2)c.transform.position, radius = c.Radius }).ToList();
            var bodied = colliders.Where(c => c.body != null).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            foreach (var a in bodied)
                foreach (var b in colliders)
                {
                    if (a.body == b.body || (b.body != null && b.index < a.index)) continue;
                    if (Vector2.Distance(a.at, b.at) > a.radius + b.radius) continue;
                    if (!touching.Contains((a.collider, b.collider))) Enter(a.collider, b.collider, a.body, b.body);
                    if (a.collider.isActiveAndEnabled && b.collider.isActiveAndEnabled) now.Add((a.collider, b.collider));
                }
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Enter(Collider2D a, Collider2D b, Rigidbody2D bodyA, Rigidbody2D bodyB)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            Send(a, b, bodyA, bodyB, trigger);
            Send(b, a, bodyB, bodyA, trigger);
        }

        static void Send(Collider2D self, Collider2D other, Rigidbody2D selfBody, Rigidbody2D otherBody, bool trigger)
        {
            if (!self.isActiveAndEnabled || !other.isActiveAndEnabled) return;
            object argument = trigger ? (object)other
                : new Collision2D { gameObject = otherBody != null ? otherBody.gameObject : other.gameObject };
            string message = trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D";
            Host.SendToObject(self.gameObject, message, argument);
            if (selfBody != null && selfBody.gameObject != self.gameObject && self.isActiveAndEnabled && other.isActiveAndEnabled)
                Host.SendToObject(selfBody.gameObject, message, argument);
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            return Colliders().FirstOrDefault(c => InMask(c, layerMask)
                && Vector2.Distance(point, c.transform.position) <= radius + c.Radius);
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Vector2 d = direction.normalized;
            var best = new RaycastHit2D { distance = float.MaxValue };
            foreach (Collider2D c in Colliders().Where(c => InMask(c, layerMask)))
            {
                Vector2 toCentre = (Vector2)c.transform.position - origin;
                float along = toCentre.x * d.x + toCentre.y * d.y;
                float offSquared = toCentre.x * toCentre.x + toCentre.y * toCentre.y - along * along;
                float r = c.Radius;
                if (offSquared > r * r) continue;
                float hit = along - (float)System.Math.Sqrt(r * r - offSquared);
                if (hit < 0) hit = toCentre.magnitude <= r ? 0 : float.MaxValue;
                if (hit <= distance && hit < best.distance)
                    best = new RaycastHit2D { collider = c, distance = hit };
            }
            return best.collider == null ? new RaycastHit2D() : best;
        }

        static bool InMask(Collider2D c, int layerMask) { return (layerMask & (1 << c.gameObject.layer)) != 0; }
    }
}
