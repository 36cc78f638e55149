// Plain stand-in for Unity's Random (engine not present): seedable; Range(int, int) excludes max, Range(float, float) includes it.
namespace UnityEngine
{
    public sealed class Random
    {
        static System.Random rng = new System.Random(System.Environment.TickCount);

        public static void InitState(int seed)
        {
            rng = new System.Random(seed);
        }

        public static float value { get { return rng.Next(0, 0x1000001) / (float)0x1000000; } }

        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        public static int Range(int min, int max)
        {
            if (min == max)
            {
                return min;
            }
            return min < max ? rng.Next(min, max) : rng.Next(max + 1, min + 1);
        }
    }
}
