// Stand-in for UnityEngine.Random: Unity's xorshift128 generator, started from a fixed seed so runs repeat.
using System;

namespace UnityEngine
{
    public static class Random
    {
        public const int DefaultSeed = 1;

        private static uint s0, s1, s2, s3;

        static Random() { InitState(DefaultSeed); }

        public static void InitState(int seed)
        {
            s0 = (uint)seed;
            s1 = s0 * 1812433253u + 1u;
            s2 = s1 * 1812433253u + 1u;
            s3 = s2 * 1812433253u + 1u;
        }

        private static uint next()
        {
            uint t = s0 ^ (s0 << 11);
            s0 = s1;
            s1 = s2;
            s2 = s3;
            s3 = s3 ^ (s3 >> 19) ^ t ^ (t >> 8);
            return s3;
        }

        // A float in [0, 1], both ends included.
        public static float value { get { return (next() & 0x7FFFFFu) / (float)0x7FFFFFu; } }

        // A float in [min, max], both ends included.
        public static float Range(float min, float max)
        {
            float t = value;
            return (1f - t) * min + t * max;
        }

        // An int in [min, max), max excluded; min when they are equal.
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            if (min < max)
            {
                long span = (long)max - min;
                return (int)(min + (long)(next() % (ulong)span));
            }
            long back = (long)min - max;
            return (int)(min - (long)(next() % (ulong)back));
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                float angle = Range(0f, 2f * Mathf.PI);
                float radius = Mathf.Sqrt(value);
                return new Vector2(radius * Mathf.Cos(angle), radius * Mathf.Sin(angle));
            }
        }
    }
}
