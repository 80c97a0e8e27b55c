namespace Extensions
{
    using UnityEngine;

    public static class RandomUtility
    {
        /// <summary>
        /// min to max, both included.
        /// </summary>
        public static int RandomInRange(int min, int max)
        {
            return Random.Range(min, max + 1);
        }

        public static float RandomInRange(float min, float max)
        {
            return Random.Range(min, max);
        }

        /// <summary>
        /// True with the given chance in percent: 20 is true one time in five.
        /// </summary>
        public static bool IsHitPer100(int percent)
        {
            return Random.Range(0, 100) < percent;
        }
    }
}
