// Stand-in for Unity's 2D physics queries (part of the engine stand-in): colliders are boxes of a
// size in units, scaled by the transform; there is no simulation.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        /// <summary>Host: width and height in units before scaling (taken from the sprite when added).</summary>
        public Vector2 size;
        public Vector2 offset;

        /// <summary>A 2D collider has no depth: its bounds lie at z 0. A disabled one has empty bounds.</summary>
        public Bounds bounds
        {
            get
            {
                if (!enabled || !gameObject.activeInHierarchy) return new Bounds();
                Vector3 s = transform.lossyScale, p = transform.position;
                return new Bounds(new Vector3(p.x + offset.x * s.x, p.y + offset.y * s.y, 0), new Vector3(size.x * Math.Abs(s.x), size.y * Math.Abs(s.y), 0));
            }
        }

        public bool OverlapPoint(Vector2 point) => bounds.Contains(new Vector3(point.x, point.y, 0));
    }

    public class PolygonCollider2D : Collider2D
    {
        internal override void Added()
        {
            var sprite = GetComponent<SpriteRenderer>()?.sprite;
            if (sprite is null) return;
            size = new Vector2(sprite.rect.width / sprite.pixelsPerUnit, sprite.rect.height / sprite.pixelsPerUnit);
            offset = new Vector2((0.5f - sprite.pivot.x) * size.x, (0.5f - sprite.pivot.y) * size.y);
        }
    }

    public class BoxCollider : Component
    {
        public Vector3 size = Vector3.one;
    }

    public class Rigidbody2D : Component
    {
        public float gravityScale = 1;
    }

    public static class Physics2D
    {
        /// <summary>Enabled colliders of active scene objects under the point, lowest z first.</summary>
        public static Collider2D[] OverlapPointAll(Vector2 point) =>
            Host.objects.Where(o => o.inScene && o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider2D>())
                .Where(c => c.enabled && c.OverlapPoint(point)).OrderBy(c => c.transform.position.z).ToArray();

        public static Collider2D OverlapPoint(Vector2 point) => OverlapPointAll(point).FirstOrDefault();
    }
}
