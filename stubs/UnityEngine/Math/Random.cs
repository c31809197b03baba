// Stand-in for Unity's UnityEngine.Random (seedable global generator backed by System.Random).
using System;

namespace UnityEngine
{
    public static class Random
    {
        // One generator and the number of draws taken from it; every draw takes exactly one
        // System.Random.Next(), so a state is (seed, draws) and can always be rebuilt by replay.
        private sealed class Generator
        {
            public readonly int Seed;
            public readonly System.Random Rng;
            public long Draws;

            public Generator(int seed)
            {
                Seed = seed;
                Rng = new System.Random(seed);
            }
        }

        [Serializable]
        public struct State
        {
            [NonSerialized]
            internal object m_generator;
            internal int m_seed;
            internal long m_draws;
        }

        private static Generator s_generator = new Generator(Environment.TickCount ^ Guid.NewGuid().GetHashCode());

        public static void InitState(int seed)
        {
            s_generator = new Generator(seed);
        }

        public static State state
        {
            get
            {
                State s = new State();
                s.m_generator = s_generator;
                s.m_seed = s_generator.Seed;
                s.m_draws = s_generator.Draws;
                return s;
            }
            // Restoring a state whose generator has since drawn more, or whose generator was
            // dropped in serialization, replays m_draws calls to Next, so the cost grows with the
            // draw count; Unity's State holds the generator's own values, so its setter costs the
            // same every time.
            set
            {
                Generator g = value.m_generator as Generator;
                if (g != null && g.Seed == value.m_seed && g.Draws == value.m_draws)
                {
                    s_generator = g;
                    return;
                }
                g = new Generator(value.m_seed);
                for (long i = 0; i < value.m_draws; i++)
                {
                    g.Rng.Next();
                }
                g.Draws = value.m_draws;
                s_generator = g;
            }
        }

        private static int NextInt()
        {
            Generator g = s_generator;
            g.Draws++;
            return g.Rng.Next();
        }

        // A float in [0, 1], both ends included.
        private static float NextUnit()
        {
            return (float)(NextInt() / (double)(int.MaxValue - 1));
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            float t = NextUnit();
            return minInclusive + (maxInclusive - minInclusive) * t;
        }

        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive == maxExclusive)
            {
                return minInclusive;
            }
            long n = NextInt();
            if (minInclusive < maxExclusive)
            {
                long span = (long)maxExclusive - minInclusive;
                return (int)(minInclusive + n % span);
            }
            long back = (long)minInclusive - maxExclusive;
            return (int)(minInclusive - n % back);
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                float angle = Range(0f, Mathf.PI * 2f);
                float radius = Mathf.Sqrt(NextUnit());
                return new Vector2(Mathf.Cos(angle) * radius, Mathf.Sin(angle) * radius);
            }
        }
    }
}
