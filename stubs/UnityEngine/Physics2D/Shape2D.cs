// Part of the UnityEngine.Physics2D stand-in: a collider's world shape (axis-aligned box or circle) and its tests.
using System;

namespace UnityEngine
{
    internal struct Shape2D
    {
        public bool isCircle;
        public Vector2 center;
        public Vector2 half;
        public float radius;

        /// <summary>
        /// A box here has no angle, so it and every test on it stay axis-aligned; Unity's
        /// BoxCollider2D turns with its object's rotation, so a rotated box's overlaps and ray hits
        /// can differ from Unity's.
        /// </summary>
        public static Shape2D box(Vector2 center, Vector2 half)
        {
            Shape2D s = new Shape2D();
            s.center = center;
            s.half = half;
            return s;
        }

        public static Shape2D circle(Vector2 center, float radius)
        {
            Shape2D s = new Shape2D();
            s.isCircle = true;
            s.center = center;
            s.radius = Math.Abs(radius);
            s.half = new Vector2(s.radius, s.radius);
            return s;
        }

        // How deep a overlaps b (negative: how far apart), and the normal n along which a leaves b.
        public static float penetration(Shape2D a, Shape2D b, out Vector2 n)
        {
            if (!a.isCircle && !b.isCircle)
                return boxBox(a, b, out n);
            if (a.isCircle && b.isCircle)
                return circleCircle(a, b, out n);
            if (a.isCircle)
                return circleBox(a, b, out n);
            float depth = circleBox(b, a, out n);
            n = new Vector2(-n.x, -n.y);
            return depth;
        }

        private static float boxBox(Shape2D a, Shape2D b, out Vector2 n)
        {
            float dx = a.center.x - b.center.x;
            float dy = a.center.y - b.center.y;
            float ox = a.half.x + b.half.x - Math.Abs(dx);
            float oy = a.half.y + b.half.y - Math.Abs(dy);
            if (ox < oy)
            {
                n = new Vector2(dx < 0f ? -1f : 1f, 0f);
                return ox;
            }
            n = new Vector2(0f, dy < 0f ? -1f : 1f);
            return oy;
        }

        private static float circleCircle(Shape2D a, Shape2D b, out Vector2 n)
        {
            float dx = a.center.x - b.center.x;
            float dy = a.center.y - b.center.y;
            float dist = (float)Math.Sqrt(dx * dx + dy * dy);
            n = dist > 1e-6f ? new Vector2(dx / dist, dy / dist) : new Vector2(0f, 1f);
            return a.radius + b.radius - dist;
        }

        // Circle a against box b.
        private static float circleBox(Shape2D a, Shape2D b, out Vector2 n)
        {
            float minX = b.center.x - b.half.x, maxX = b.center.x + b.half.x;
            float minY = b.center.y - b.half.y, maxY = b.center.y + b.half.y;
            float cx = a.center.x, cy = a.center.y;
            bool inside = cx > minX && cx < maxX && cy > minY && cy < maxY;
            if (!inside)
            {
                float qx = Math.Clamp(cx, minX, maxX);
                float qy = Math.Clamp(cy, minY, maxY);
                float dx = cx - qx, dy = cy - qy;
                float dist = (float)Math.Sqrt(dx * dx + dy * dy);
                n = dist > 1e-6f ? new Vector2(dx / dist, dy / dist) : new Vector2(0f, 1f);
                return a.radius - dist;
            }
            float left = cx - minX, right = maxX - cx, down = cy - minY, up = maxY - cy;
            float face = up;
            n = new Vector2(0f, 1f);
            if (down < face) { face = down; n = new Vector2(0f, -1f); }
            if (right < face) { face = right; n = new Vector2(1f, 0f); }
            if (left < face) { face = left; n = new Vector2(-1f, 0f); }
            return a.radius + face;
        }

        public bool contains(Vector2 p)
        {
            if (isCircle)
            {
                float dx = p.x - center.x, dy = p.y - center.y;
                return dx * dx + dy * dy <= radius * radius;
            }
            return Math.Abs(p.x - center.x) <= half.x && Math.Abs(p.y - center.y) <= half.y;
        }

        // Where a ray from origin along the unit direction dir enters the shape within maxDistance.
        // A ray that starts inside hits at distance 0 when startInside is set.
        public bool raycast(Vector2 origin, Vector2 dir, float maxDistance, bool startInside, out float distance, out Vector2 normal)
        {
            distance = 0f;
            normal = new Vector2(-dir.x, -dir.y);
            if (contains(origin))
                return startInside;
            if (isCircle)
            {
                float mx = origin.x - center.x, my = origin.y - center.y;
                float bb = mx * dir.x + my * dir.y;
                float cc = mx * mx + my * my - radius * radius;
                float disc = bb * bb - cc;
                if (disc < 0f)
                    return false;
                float t = -bb - (float)Math.Sqrt(disc);
                if (t < 0f || t > maxDistance)
                    return false;
                distance = t;
                normal = new Vector2((origin.x + dir.x * t - center.x) / radius, (origin.y + dir.y * t - center.y) / radius);
                return true;
            }
            float tMin = 0f, tMax = maxDistance;
            Vector2 enterNormal = normal;
            if (!slab(origin.x, dir.x, center.x - half.x, center.x + half.x, ref tMin, ref tMax, out bool xEnter))
                return false;
            if (xEnter)
                enterNormal = new Vector2(dir.x > 0f ? -1f : 1f, 0f);
            if (!slab(origin.y, dir.y, center.y - half.y, center.y + half.y, ref tMin, ref tMax, out bool yEnter))
                return false;
            if (yEnter)
                enterNormal = new Vector2(0f, dir.y > 0f ? -1f : 1f);
            distance = tMin;
            normal = enterNormal;
            return true;
        }

        private static bool slab(float o, float d, float min, float max, ref float tMin, ref float tMax, out bool entered)
        {
            entered = false;
            if (Math.Abs(d) < 1e-9f)
                return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; }
            if (t1 > tMin) { tMin = t1; entered = true; }
            if (t2 < tMax) tMax = t2;
            return tMin <= tMax;
        }
    }
}
