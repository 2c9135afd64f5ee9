// Stands in for UnityEngine.Physics2D: settings, the layer collision matrix and ray queries of the 2D physics.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static partial class Physics2D
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

        public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);
        public static bool queriesHitTriggers { get; set; } = true;
        public static bool queriesStartInColliders { get; set; } = true;

        // ignoredLayers[a] has bit b set when layers a and b do not collide.
        private static readonly int[] ignoredLayers = new int[32];

        // The project's layer collision matrix (a project setting): ProjectSettings/Physics2D.json in the
        // Resources folder names the pairs of layers that do not collide, {"ignoredLayerPairs": [[a, b], ...]}.
        static Physics2D()
        {
            string file = System.IO.Path.Combine(Resources.folder, "ProjectSettings", "Physics2D.json");
            if (!System.IO.File.Exists(file))
                return;
            Newtonsoft.Json.Linq.JObject settings = Newtonsoft.Json.Linq.JObject.Parse(System.IO.File.ReadAllText(file));
            foreach (Newtonsoft.Json.Linq.JToken pair in (Newtonsoft.Json.Linq.JArray)settings["ignoredLayerPairs"] ?? new Newtonsoft.Json.Linq.JArray())
                IgnoreLayerCollision((int)pair[0], (int)pair[1]);
        }

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            checkLayer(layer1);
            checkLayer(layer2);
            if (ignore)
            {
                ignoredLayers[layer1] |= 1 << layer2;
                ignoredLayers[layer2] |= 1 << layer1;
            }
            else
            {
                ignoredLayers[layer1] &= ~(1 << layer2);
                ignoredLayers[layer2] &= ~(1 << layer1);
            }
        }

        public static bool GetIgnoreLayerCollision(int layer1, int layer2)
        {
            checkLayer(layer1);
            checkLayer(layer2);
            return (ignoredLayers[layer1] & (1 << layer2)) != 0;
        }

        private static void checkLayer(int layer)
        {
            if (layer < 0 || layer > 31)
                throw new ArgumentOutOfRangeException(nameof(layer), "Layer numbers must be between 0 and 31.");
        }

        // The closest collider the ray meets (the first in scene order at equal distances);
        // a hit that is false when it meets none.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity,
            int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
        {
            RaycastHit2D nearest = new RaycastHit2D();
            float length = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
            if (length < 1e-9f)
                return nearest;
            Vector2 dir = new Vector2(direction.x / length, direction.y / length);
            if (distance < 0f)
                distance = 0f;
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
            {
                if (!isLive(c) || (c.isTrigger && !queriesHitTriggers))
                    continue;
                if ((layerMask & (1 << c.gameObject.layer)) == 0)
                    continue;
                float z = c.transform.position.z;
                if (z < minDepth || z > maxDepth)
                    continue;
                if (!c.shape().raycast(origin, dir, distance, queriesStartInColliders, out float d, out Vector2 normal))
                    continue;
                if (nearest.collider != null && d >= nearest.distance)
                    continue;
                nearest.collider = c;
                nearest.point = new Vector2(origin.x + dir.x * d, origin.y + dir.y * d);
                nearest.normal = normal;
                nearest.distance = d;
            }
            return nearest;
        }

        // A collider takes part when it is enabled on an active object and its body (if any) is simulated.
        private static bool isLive(Collider2D c)
        {
            if (c == null || !c.enabled || !c.gameObject.activeInHierarchy)
                return false;
            Rigidbody2D body = c.attachedRigidbody;
            return body == null || body.simulated;
        }
    }
}
