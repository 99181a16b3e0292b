// Stand-in for the Unity engine: plain 2D physics with axis-aligned boxes (no physics package).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RigidbodyType2D
    {
        Dynamic,
        Kinematic,
        Static
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal long order;

        internal virtual Vector2 Size
        {
            get { return Vector2.zero; }
        }

        internal bool Live
        {
            get { return !destroyed && enabled && gameObject.activeInHierarchy; }
        }

        /// <summary>
        /// This is internal in this stub, so game code cannot read it, while in Unity
        /// attachedRigidbody is public. The loop finds the nearest Rigidbody2D on this object or on
        /// any of its parents.
        /// </summary>
        internal Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D body = t.GetComponent<Rigidbody2D>();
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// The box stays aligned to the world axes whatever the transform's rotation is. Unity's
        /// BoxCollider2D turns with its transform.
        /// </summary>
        internal void Bounds(out Vector2 min, out Vector2 max)
        {
            Vector3 scale = transform.lossyScale;
            Vector3 centre = transform.position + Vector3.Scale(offset, scale);
            Vector2 half = new Vector2(Math.Abs(Size.x * scale.x) / 2, Math.Abs(Size.y * scale.y) / 2);
            min = new Vector2(centre.x - half.x, centre.y - half.y);
            max = new Vector2(centre.x + half.x, centre.y + half.y);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 Size
        {
            get { return size; }
        }
    }

    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType;
        public Vector2 velocity;

        /// <summary>
        /// A force for one physics step, on a body of mass 1.
        /// </summary>
        public void AddForce(Vector2 force)
        {
            if (bodyType == RigidbodyType2D.Dynamic)
            {
                velocity += force * Physics2D.step;
            }
        }
    }

    public class Collision2D
    {
        public GameObject gameObject;
        public Collider2D collider;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;

        public Transform transform
        {
            get { return collider == null ? null : collider.transform; }
        }

        public static bool operator ==(RaycastHit2D a, RaycastHit2D b) { return (object)a.collider == b.collider; }
        public static bool operator !=(RaycastHit2D a, RaycastHit2D b) { return !(a == b); }

        public override bool Equals(object other)
        {
            return other is RaycastHit2D hit && this == hit;
        }

        public override int GetHashCode()
        {
            return collider == null ? 0 : collider.GetHashCode();
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        internal const float step = 0.02f;
        const float touch = 0.01f;
        public static Vector2 gravity = new Vector2(0, -9.81f);
        // Pairs in the order they were found, so the messages go out in the same order every run.
        static List<(Collider2D, Collider2D)> triggers = new List<(Collider2D, Collider2D)>();
        static List<(Collider2D, Collider2D)> contacts = new List<(Collider2D, Collider2D)>();

        /// <summary>
        /// A point test: the box under the point nearest the camera (lowest z), then the last made.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            // Direction and distance are ignored, and only the origin point is tested. Unity casts
            // along the direction up to the distance and reports the first collider it meets.
            Collider2D best = null;
            foreach (Collider2D c in Live(layerMask))
            {
                c.Bounds(out Vector2 min, out Vector2 max);
                if (origin.x >= min.x && origin.x <= max.x && origin.y >= min.y && origin.y <= max.y
                    && (best == null || c.transform.position.z <= best.transform.position.z))
                {
                    best = c;
                }
            }
            return new RaycastHit2D { collider = best };
        }

        /// <summary>
        /// The box the segment from start to end enters first.
        /// </summary>
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = DefaultRaycastLayers)
        {
            Collider2D best = null;
            float bestT = float.MaxValue;
            foreach (Collider2D c in Live(layerMask))
            {
                c.Bounds(out Vector2 min, out Vector2 max);
                float t0 = 0, t1 = 1;
                if (Clip(start.x, end.x - start.x, min.x, max.x, ref t0, ref t1) && Clip(start.y, end.y - start.y, min.y, max.y, ref t0, ref t1)
                    && t0 <= bestT)
                {
                    best = c;
                    bestT = t0;
                }
            }
            return new RaycastHit2D { collider = best };
        }

        static bool Clip(float from, float delta, float min, float max, ref float t0, ref float t1)
        {
            if (delta == 0)
            {
                return from >= min && from <= max;
            }
            float a = (min - from) / delta, b = (max - from) / delta;
            t0 = Math.Max(t0, Math.Min(a, b));
            t1 = Math.Min(t1, Math.Max(a, b));
            return t0 <= t1;
        }

        static List<Collider2D> Live(int layerMask)
        {
            List<Collider2D> live = new List<Collider2D>();
            foreach (Collider2D c in Engine.colliders)
            {
                // A box of zero size touches nothing.
                if (c.Live && (layerMask & 1 << c.gameObject.layer) != 0 && c.Size.x * c.transform.lossyScale.x != 0 && c.Size.y * c.transform.lossyScale.y != 0)
                {
                    live.Add(c);
                }
            }
            return live;
        }

        static bool Overlap(Collider2D a, Collider2D b, float margin)
        {
            a.Bounds(out Vector2 amin, out Vector2 amax);
            b.Bounds(out Vector2 bmin, out Vector2 bmax);
            return amin.x < bmax.x + margin && bmin.x < amax.x + margin && amin.y < bmax.y + margin && bmin.y < amax.y + margin;
        }

        /// <summary>
        /// Moves the bodies, pushes dynamic ones out of solid boxes, then sends the collision and
        /// trigger messages.
        /// </summary>
        internal static void Step()
        {
            List<Collider2D> live = Live(~0);
            List<(Collider2D, Collider2D)> nowContacts = new List<(Collider2D, Collider2D)>();
            foreach (Rigidbody2D body in Engine.bodies.ToArray())
            {
                if (body.destroyed || !body.gameObject.activeInHierarchy || body.bodyType == RigidbodyType2D.Static)
                {
                    continue;
                }
                if (body.bodyType == RigidbodyType2D.Dynamic)
                {
                    body.velocity += gravity * step;
                }
                body.transform.position += (Vector3)(body.velocity * step);
                if (body.bodyType != RigidbodyType2D.Dynamic)
                {
                    continue;
                }
                foreach (Collider2D own in live)
                {
                    if (own.isTrigger || own.gameObject != body.gameObject)
                    {
                        continue;
                    }
                    foreach (Collider2D other in live)
                    {
                        if (other.isTrigger || other.attachedRigidbody == body)
                        {
                            continue;
                        }
                        PushOut(body, own, other);
                        if (Overlap(own, other, touch))
                        {
                            nowContacts.Add((own, other));
                        }
                    }
                }
            }
            // Only contacts that begin send a message. Unity also sends OnCollisionStay2D while a
            // contact lasts and OnCollisionExit2D when it ends, and neither is sent here.
            foreach ((Collider2D a, Collider2D b) in nowContacts)
            {
                if (!contacts.Contains((a, b)))
                {
                    Engine.SendAll(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject, collider = b });
                    Engine.SendAll(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject, collider = a });
                }
            }
            contacts = nowContacts;

            live = Live(~0);
            List<(Collider2D, Collider2D)> nowTriggers = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider2D a = live[i], b = live[j];
                    if (!(a.isTrigger || b.isTrigger))
                    {
                        continue;
                    }
                    Rigidbody2D ab = a.attachedRigidbody, bb = b.attachedRigidbody;
                    if ((ab == null && bb == null) || (ab != null && ab == bb) || !Overlap(a, b, 0))
                    {
                        continue;
                    }
                    nowTriggers.Add((a, b));
                }
            }
            List<(Collider2D, Collider2D)> before = triggers;
            triggers = nowTriggers;
            // Only pairs that start or stop overlapping send messages. Unity also sends
            // OnTriggerStay2D on every step a pair keeps overlapping.
            foreach ((Collider2D a, Collider2D b) in nowTriggers)
            {
                if (!before.Contains((a, b)))
                {
                    Engine.SendAll(a.gameObject, "OnTriggerEnter2D", b);
                    Engine.SendAll(b.gameObject, "OnTriggerEnter2D", a);
                }
            }
            foreach ((Collider2D a, Collider2D b) in before)
            {
                if (!nowTriggers.Contains((a, b)) && !a.destroyed && !b.destroyed)
                {
                    Engine.SendAll(a.gameObject, "OnTriggerExit2D", b);
                    Engine.SendAll(b.gameObject, "OnTriggerExit2D", a);
                }
            }
        }

        static void PushOut(Rigidbody2D body, Collider2D own, Collider2D other)
        {
            if (!Overlap(own, other, 0))
            {
                return;
            }
            own.Bounds(out Vector2 amin, out Vector2 amax);
            other.Bounds(out Vector2 bmin, out Vector2 bmax);
            float ox = Math.Min(amax.x, bmax.x) - Math.Max(amin.x, bmin.x);
            float oy = Math.Min(amax.y, bmax.y) - Math.Max(amin.y, bmin.y);
            Vector3 position = body.transform.position;
            // The body moves out along the axis with the smaller overlap, and only the velocity
            // heading into the other box is set to zero. There is no mass or friction here, while
            // Unity's solver uses both.
            if (oy <= ox)
            {
                float dir = amin.y + amax.y >= bmin.y + bmax.y ? 1 : -1;
                position.y += dir * oy;
                if (body.velocity.y * dir < 0)
                {
                    body.velocity.y = 0;
                }
            }
            else
            {
                float dir = amin.x + amax.x >= bmin.x + bmax.x ? 1 : -1;
                position.x += dir * ox;
                if (body.velocity.x * dir < 0)
                {
                    body.velocity.x = 0;
                }
            }
            body.transform.position = position;
        }

        internal static void Clear()
        {
            triggers.Clear();
            contacts.Clear();
        }
    }
}
