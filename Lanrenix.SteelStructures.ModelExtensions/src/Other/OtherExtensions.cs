namespace Lanrenix.SteelStructures.ModelExtensions.Other
{
    public static class OtherExtensions
    {
        /// <summary>
        /// Moves the value up to the next multiple of threshold, e.g. 23 with step 10 gives 30, and
        /// 30 stays 30. A threshold of zero throws a division error.
        /// </summary>
        public static int Round(this int value, int threshold)
        {
            // rounding to upper threshold
            int remainder = value % threshold;
            if (remainder != 0) // round up
            {
                // For negatives the remainder is negative, so subtracting it moves toward zero:
                // -23 with step 10 gives -20.
                value += value > -1 ? threshold - remainder : -remainder;
            }
            return value;
        }

        /// <summary>
        /// Moves the value up to the next multiple of threshold, e.g. 23 with step 10 gives 30,
        /// 2.3 with step 0.5 gives 2.5, and 30 stays 30.
        /// </summary>
        public static double RoundWithThreshold(this double value, double threshold)
        {
            // rounding to upper threshold
            return System.Math.Ceiling(value / threshold) * threshold;
        }
    }
}
