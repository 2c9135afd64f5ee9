// Part of the UnityEngine.Physics2D stand-in: the simulation step (moving bodies, stopping them at colliders) and the trigger and collision messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static partial class Physics2D
    {
        // Shapes this close count as touching (Box2D's polygon skin).
        private const float contactSkin = 0.01f;
        private const int solverPasses = 2;

        private sealed class Contact
        {
            public Collider2D a, b;
            public Rigidbody2D bodyA, bodyB;
            public bool trigger;
            public Vector2 velocityA, velocityB;
        }

        private sealed class PairComparer : IEqualityComparer<(Collider2D, Collider2D)>
        {
            public bool Equals((Collider2D, Collider2D) x, (Collider2D, Collider2D) y) =>
                ReferenceEquals(x.Item1, y.Item1) && ReferenceEquals(x.Item2, y.Item2);

            public int GetHashCode((Collider2D, Collider2D) p) =>
                RuntimeHelpers.GetHashCode(p.Item1) * 31 + RuntimeHelpers.GetHashCode(p.Item2);
        }

        // The contacts of the last step, in the order they were found.
        private static List<Contact> contacts = new List<Contact>();

        // A collider taking part in this step, with what the step reads of it.
        private sealed class Entry
        {
            public Collider2D collider;
            public Rigidbody2D body;
            public bool moving;
            public Shape2D shape;
        }

        static partial void simulate(float dt)
        {
            List<Entry> live = new List<Entry>();
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
            {
                if (!isLive(c))
                    continue;
                Entry e = new Entry();
                e.collider = c;
                e.body = c.attachedRigidbody;
                e.moving = moving(e.body);
                live.Add(e);
            }
            List<int> movers = new List<int>();
            for (int i = 0; i < live.Count; i++)
            {
                if (live[i].moving)
                    movers.Add(i);
            }

            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                if (body != null && body.simulated && body.gameObject.activeInHierarchy)
                    body.integrate(dt);
            }

            // Velocities before the bodies are stopped, for Collision2D.relativeVelocity.
            Dictionary<Rigidbody2D, Vector2> velocityBefore = new Dictionary<Rigidbody2D, Vector2>(ReferenceEqualityComparer.Instance as IEqualityComparer<Rigidbody2D>);
            foreach (Entry e in live)
            {
                e.shape = e.collider.shape();
                if (e.body != null && !velocityBefore.ContainsKey(e.body))
                    velocityBefore[e.body] = e.body.velocity;
            }

            // Each pass stops the deepest overlaps first, so a body resting across two touching
            // boxes is lifted out of both before the shallow side overlap at their seam counts.
            for (int pass = 0; pass < solverPasses; pass++)
            {
                if (pass > 0)
                    refreshMovingShapes(live, movers);
                List<(float depth, int a, int b)> overlaps = new List<(float depth, int a, int b)>();
                foreach ((int i, int j) in candidatePairs(live, movers))
                {
                    Entry a = live[i], b = live[j];
                    if (!collides(a.collider, a.body, b.collider, b.body, false))
                        continue;
                    float depth = Shape2D.penetration(a.shape, b.shape, out Vector2 n);
                    if (depth <= 0f)
                        continue;
                    if (a.body != null && a.body.isDynamic)
                        overlaps.Add((depth, i, j));
                    else
                        overlaps.Add((depth, j, i));
                }
                if (overlaps.Count == 0)
                    break;
                foreach ((float depth, int a, int b) o in overlaps.OrderByDescending(o => o.depth))
                    separate(live[o.a].collider, live[o.a].body, live[o.b].collider, live[o.b].body);
            }
            refreshMovingShapes(live, movers);

            List<Contact> current = new List<Contact>();
            foreach ((int i, int j) in candidatePairs(live, movers))
            {
                Entry a = live[i], b = live[j];
                bool trigger = a.collider.isTrigger || b.collider.isTrigger;
                if (!collides(a.collider, a.body, b.collider, b.body, trigger))
                    continue;
                if (Shape2D.penetration(a.shape, b.shape, out Vector2 n) <= -contactSkin)
                    continue;
                Contact contact = new Contact();
                contact.a = a.collider;
                contact.b = b.collider;
                contact.bodyA = a.body;
                contact.bodyB = b.body;
                contact.trigger = trigger;
                contact.velocityA = a.body != null ? velocityBefore[a.body] : Vector2.zero;
                contact.velocityB = b.body != null ? velocityBefore[b.body] : Vector2.zero;
                current.Add(contact);
            }

            sendMessages(current);
        }

        private static void refreshMovingShapes(List<Entry> live, List<int> movers)
        {
            foreach (int i in movers)
                live[i].shape = live[i].collider.shape();
        }

        // Pairs (lower index first) with a moving body on at least one side whose bounding boxes
        // come within the contact skin: no other pair can collide or trigger.
        private static IEnumerable<(int, int)> candidatePairs(List<Entry> live, List<int> movers)
        {
            foreach (int m in movers)
            {
                Shape2D sm = live[m].shape;
                for (int j = 0; j < live.Count; j++)
                {
                    if (j == m || (live[j].moving && j < m))
                        continue;
                    Shape2D sj = live[j].shape;
                    if (Math.Abs(sm.center.x - sj.center.x) > sm.half.x + sj.half.x + contactSkin ||
                        Math.Abs(sm.center.y - sj.center.y) > sm.half.y + sj.half.y + contactSkin)
                        continue;
                    yield return m < j ? (m, j) : (j, m);
                }
            }
        }

        // Whether two colliders meet at all: not parts of one body, layers that collide, and as Unity
        // pairs them: a trigger needs a moving (dynamic or kinematic) body on one side, a collision a dynamic one.
        private static bool collides(Collider2D a, Rigidbody2D bodyA, Collider2D b, Rigidbody2D bodyB, bool trigger)
        {
            if (bodyA != null && ReferenceEquals(bodyA, bodyB))
                return false;
            if (trigger != (a.isTrigger || b.isTrigger))
                return false;
            if (GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer))
                return false;
            if (trigger)
                return moving(bodyA) || moving(bodyB);
            return (bodyA != null && bodyA.isDynamic) || (bodyB != null && bodyB.isDynamic);
        }

        private static bool moving(Rigidbody2D body) => body != null && body.bodyType != RigidbodyType2D.Static;

        // Pushes the dynamic body of a out of b along the smallest overlap (sharing the push by mass when
        // b is dynamic too) and takes away the velocity that goes into the surface.
        private static void separate(Collider2D a, Rigidbody2D bodyA, Collider2D b, Rigidbody2D bodyB)
        {
            float depth = Shape2D.penetration(a.shape(), b.shape(), out Vector2 n);
            if (depth <= 0f)
                return;
            float inverseA = bodyA.inverseMass;
            float inverseB = bodyB != null ? bodyB.inverseMass : 0f;
            float sum = inverseA + inverseB;
            bodyA.moveBy(n * (depth * inverseA / sum));
            if (inverseB > 0f)
                bodyB.moveBy(n * (-depth * inverseB / sum));

            Vector2 velocityB = bodyB != null ? bodyB.velocity : Vector2.zero;
            Vector2 relative = bodyA.velocity - velocityB;
            float into = relative.x * n.x + relative.y * n.y;
            if (into >= 0f)
                return;
            float impulse = -into / sum;
            bodyA.velocity = bodyA.velocity + n * (impulse * inverseA);
            if (inverseB > 0f)
                bodyB.velocity = bodyB.velocity - n * (impulse * inverseB);
        }

        // Enter for new contacts, Stay for lasting ones, Exit for those gone (a collider disabled,
        // deactivated or destroyed included), to both sides.
        private static void sendMessages(List<Contact> current)
        {
            PairComparer comparer = new PairComparer();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>(comparer);
            foreach (Contact c in current)
                now.Add((c.a, c.b));
            HashSet<(Collider2D, Collider2D)> before = new HashSet<(Collider2D, Collider2D)>(comparer);
            List<Contact> gone = new List<Contact>();
            foreach (Contact c in contacts)
            {
                before.Add((c.a, c.b));
                if (!now.Contains((c.a, c.b)) && !now.Contains((c.b, c.a)))
                    gone.Add(c);
            }
            contacts = current;

            foreach (Contact c in gone)
                send(c, "Exit");
            foreach (Contact c in current)
                send(c, before.Contains((c.a, c.b)) || before.Contains((c.b, c.a)) ? "Stay" : "Enter");
        }

        private static void send(Contact c, string phase)
        {
            if (c.trigger)
            {
                string message = "OnTrigger" + phase + "2D";
                deliver(c.a, c.bodyA, message, c.b);
                deliver(c.b, c.bodyB, message, c.a);
            }
            else
            {
                string message = "OnCollision" + phase + "2D";
                deliver(c.a, c.bodyA, message, collision(c.b, c.bodyB, c.velocityB, c.a, c.bodyA, c.velocityA));
                deliver(c.b, c.bodyB, message, collision(c.a, c.bodyA, c.velocityA, c.b, c.bodyB, c.velocityB));
            }
        }

        private static Collision2D collision(Collider2D other, Rigidbody2D otherBody, Vector2 otherVelocity,
            Collider2D self, Rigidbody2D selfBody, Vector2 selfVelocity)
        {
            Collision2D collision = new Collision2D();
            collision.collider = other;
            collision.rigidbody = otherBody;
            collision.otherCollider = self;
            collision.otherRigidbody = selfBody;
            collision.relativeVelocity = otherVelocity - selfVelocity;
            return collision;
        }

        // To the collider's object, and to its body's object when the body sits on a parent.
        private static void deliver(Collider2D self, Rigidbody2D body, string message, object argument)
        {
            if ((object)self == null)
                return;
            GameObject target = self.gameObject;
            if (target != null)
                target.SendMessage(message, argument, SendMessageOptions.DontRequireReceiver);
            if (body != null && body.gameObject != null && !ReferenceEquals(body.gameObject, target))
                body.gameObject.SendMessage(message, argument, SendMessageOptions.DontRequireReceiver);
        }
    }
}
