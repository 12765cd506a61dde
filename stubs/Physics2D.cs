// Stand-in for the game engine's 2D physics, not the engine: axis-aligned boxes, gravity, landing
// on static ground with friction, triggers and circle overlaps.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;

        internal bool counts
        {
            get
            {
                Rigidbody2D body = GetComponent<Rigidbody2D>();
                return enabled && gameObject.activeInHierarchy && (body == null || body.simulated);
            }
        }

        internal abstract Vector2 min { get; }
        internal abstract Vector2 max { get; }

        internal bool Overlaps(Collider2D other) =>
            min.x < other.max.x && other.min.x < max.x && min.y < other.max.y && other.min.y < max.y;

        internal float Distance(Vector2 point) =>
            Vector2.Distance(point, new Vector2(Math.Clamp(point.x, min.x, max.x), Math.Clamp(point.y, min.y, max.y)));
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        /// <summary>
        /// The box's size is not multiplied by the transform's scale, unlike Unity's BoxCollider2D.
        /// </summary>
        private Vector2 center => transform.position + transform.Turn(offset, 1);
        internal override Vector2 min => center - size * 0.5f;
        internal override Vector2 max => center + size * 0.5f;
    }

    [Flags]
    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4 }

    public enum ForceMode2D { Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool simulated = true;
        public float gravityScale = 1f;
        public RigidbodyConstraints2D constraints;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }

        public void MovePosition(Vector2 position) => this.position = position;

        /// <summary>
        /// Mass 1: the impulse is added to the velocity.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force;
    }

    public static class Physics2D
    {
        internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        private static List<Collider2D> Counting() =>
            Host.objects.SelectMany(o => o.GetComponents<Collider2D>()).Where(c => c.counts).ToList();

        /// <summary>
        /// Triggers are left out here, whereas Unity includes them by default through
        /// Physics2D.queriesHitTriggers.
        /// </summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) =>
            Counting().Where(c => !c.isTrigger && (layerMask & 1 << c.gameObject.layer) != 0 && c.Distance(point) <= radius).ToArray();

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
            OverlapCircleAll(point, radius, layerMask).FirstOrDefault();

        /// <summary>
        /// A falling body is only pushed up out of ground that has no Rigidbody2D; there are no
        /// side contacts, and bodies never collide with one another, unlike Unity.
        /// </summary>
        internal static void Step()
        {
            float dt = Time.deltaTime;
            List<Collider2D> all = Counting();
            List<Collider2D> ground = all.Where(c => !c.isTrigger && c.GetComponent<Rigidbody2D>() == null).ToList();
            foreach (Rigidbody2D rb in Host.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null && b.simulated))
            {
                rb.velocity.y -= 9.81f * rb.gravityScale * dt;
                if ((rb.constraints & RigidbodyConstraints2D.FreezePositionX) != 0)
                    rb.velocity.x = 0;
                if ((rb.constraints & RigidbodyConstraints2D.FreezePositionY) != 0)
                    rb.velocity.y = 0;
                rb.position += rb.velocity * dt;
                if (rb.velocity.y > 0)
                    continue;
                foreach (Collider2D box in rb.GetComponents<Collider2D>().Where(c => !c.isTrigger && c.counts))
                {
                    Collider2D under = ground.FirstOrDefault(box.Overlaps);
                    if (under == null)
                        continue;
                    rb.position += new Vector2(0, under.max.y - box.min.y);
                    rb.velocity = new Vector2(Math.Sign(rb.velocity.x) * Math.Max(0, Math.Abs(rb.velocity.x) - 0.4f * 9.81f * dt), 0);
                    break;
                }
            }

            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if (IsTriggerPair(all[i], all[j]))
                        now.Add((all[i], all[j]));
            // No OnTriggerStay2D is sent, unlike Unity.
            foreach ((Collider2D a, Collider2D b) in now.Where(p => !touching.Contains(p)).ToList())
                Send(a, b, "OnTriggerEnter2D");
            foreach ((Collider2D a, Collider2D b) in touching.Where(p => !now.Contains(p)).ToList())
                Send(a, b, "OnTriggerExit2D");
            touching = now;
        }

        private static bool IsTriggerPair(Collider2D a, Collider2D b) =>
            a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger)
            && (a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null) && a.Overlaps(b);

        private static void Send(Collider2D a, Collider2D b, string message)
        {
            foreach (MonoBehaviour s in a.GetComponents<MonoBehaviour>())
                Host.Call(s, message, b);
            foreach (MonoBehaviour s in b.GetComponents<MonoBehaviour>())
                Host.Call(s, message, a);
        }
    }
}
