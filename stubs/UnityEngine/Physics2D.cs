// Unity エンジンのスタンドイン：簡易 2D 物理（重力、着地、摩擦、トリガー）
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D
    {
        Dynamic,
        Kinematic,
        Static,
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        public float gravityScale = 1f;

        // 質量 1
        public void AddForce(Vector2 force) => velocity += force * Time.fixedDeltaTime;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    // 位置を中心にした回転しない箱
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal float Left => transform.position.x - size.x / 2;
        internal float Right => transform.position.x + size.x / 2;
        internal float Bottom => transform.position.y - size.y / 2;
        internal float Top => transform.position.y + size.y / 2;
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
    }

    internal static class Physics2D
    {
        const float Gravity = 9.81f;
        const float Friction = 0.4f;
        static HashSet<(BoxCollider2D, BoxCollider2D)> s_contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> s_overlaps = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        internal static void Clear()
        {
            s_contacts.Clear();
            s_overlaps.Clear();
        }

        internal static void Step()
        {
            // Physics advances once per frame by deltaTime here, while Unity steps physics by
            // fixedDeltaTime.
            float dt = Time.deltaTime;
            var boxes = Host.Live<BoxCollider2D>().Where(b => b.enabled).ToList();
            var contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            foreach (var rb in Host.Live<Rigidbody2D>().Where(r => r.bodyType != RigidbodyType2D.Static))
            {
                if (rb.bodyType == RigidbodyType2D.Dynamic)
                {
                    rb.velocity.y -= Gravity * rb.gravityScale * dt;
                }
                var box = rb.GetComponent<BoxCollider2D>();
                float oldBottom = box != null ? box.Bottom : 0f;
                rb.transform.position += (Vector3)(rb.velocity * dt);
                // Only falling dynamic bodies are pushed out of solid boxes, and only upward.
                // Unity resolves contacts on every side.
                if (box == null || box.isTrigger || rb.bodyType != RigidbodyType2D.Dynamic || rb.velocity.y > 0)
                {
                    continue;
                }
                // 上から固い箱に降りたら上に乗せる
                foreach (var floor in boxes.Where(b => b != box && !b.isTrigger))
                {
                    if (box.Right > floor.Left && box.Left < floor.Right && box.Bottom < floor.Top && oldBottom >= floor.Top - 0.1f)
                    {
                        rb.transform.position += new Vector3(0, floor.Top - box.Bottom, 0);
                        rb.velocity.y = 0;
                        float slow = System.Math.Max(0f, Mathf.Abs(rb.velocity.x) - Friction * Gravity * dt);
                        rb.velocity.x = System.Math.Sign(rb.velocity.x) * slow;
                        contacts.Add((box, floor));
                    }
                }
            }
            foreach (var pair in contacts.Except(s_contacts))
            {
                Host.SendAll(pair.Item1.gameObject, "OnCollisionEnter2D", new Collision2D { collider = pair.Item2 });
                Host.SendAll(pair.Item2.gameObject, "OnCollisionEnter2D", new Collision2D { collider = pair.Item1 });
            }
            s_contacts = contacts;

            // どちらかがトリガーで、どちらかに Rigidbody2D があるときだけ
            var overlaps = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    var a = boxes[i];
                    var b = boxes[j];
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject
                        && (a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null)
                        && a.Right > b.Left && a.Left < b.Right && a.Top > b.Bottom && a.Bottom < b.Top)
                    {
                        overlaps.Add((a, b));
                    }
                }
            }
            // Only enter messages are sent. Unity also sends Stay and Exit messages for triggers
            // and collisions.
            foreach (var (a, b) in overlaps.Except(s_overlaps))
            {
                Host.SendAll(a.gameObject, "OnTriggerEnter2D", b);
                Host.SendAll(b.gameObject, "OnTriggerEnter2D", a);
            }
            s_overlaps = overlaps;
        }
    }
}
