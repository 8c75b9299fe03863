// Stand-in for the Unity engine: Random, one seedable generator for the whole game.
namespace UnityEngine
{
    public static class Random
    {
        static int s_seed = System.Environment.TickCount;
        static System.Random s_random = new System.Random(s_seed);

        // Setting the seed restarts the sequence, so a test can make it repeat.
        public static int seed
        {
            get { return s_seed; }
            set { s_seed = value; s_random = new System.Random(value); }
        }

        // 0 to 1, both ends included.
        public static float value { get { return (float)(s_random.Next(0, 16777217) / 16777216.0); } }

        // min included, max excluded; when max <= min the answer is min.
        public static int Range(int min, int max) { return max <= min ? min : s_random.Next(min, max); }

        // min to max, both ends included.
        public static float Range(float min, float max) { return min + (max - min) * value; }

        public static Vector2 insideUnitCircle
        {
            get
            {
                double angle = s_random.NextDouble() * 2.0 * System.Math.PI;
                double radius = System.Math.Sqrt(s_random.NextDouble());
                return new Vector2((float)(radius * System.Math.Cos(angle)), (float)(radius * System.Math.Sin(angle)));
            }
        }
    }
}
