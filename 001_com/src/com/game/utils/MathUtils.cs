namespace com.game.utils
{
    /// <summary>
    /// Random draws. Rates in the tables are ten-thousandths, so Random() draws 1 to 10000: a rate
    /// r passes a draw d when d &lt;= r, which is r in 10000 of the time.
    /// </summary>
    public static class MathUtils
    {
        private static readonly System.Random random = new System.Random();

        public static int Random()
        {
            return random.Next(1, 10001);
        }

        /// <summary>An index below count.</summary>
        public static int Random(int count)
        {
            return random.Next(count);
        }

        /// <summary>From min up to, not including, max.</summary>
        public static int Random(int min, int max)
        {
            return random.Next(min, max);
        }

        /// <summary>A value between min and max, both included (an attack between its bounds).</summary>
        public static uint Random(uint min, uint max)
        {
            return max <= min ? min : (uint)(min + (long)(random.NextDouble() * (max - min + 1L)));
        }

        /// <summary>The index of a weight, drawn in proportion to the weights.</summary>
        public static int RandomByWeights(int[] weights)
        {
            int total = 0;
            foreach (int weight in weights)
            {
                total += weight;
            }
            int draw = random.Next(total);
            for (int i = 0; i < weights.Length; i++)
            {
                draw -= weights[i];
                if (draw < 0)
                {
                    return i;
                }
            }
            return weights.Length - 1;
        }
    }
}
