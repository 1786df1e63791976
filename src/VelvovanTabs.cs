/*
 * Holds fixed lookup tables as public static arrays with no methods, so every caller shares the
 * same data and a write to any element is seen everywhere. The tables are not linked in code;
 * terminals and zero_zone relate only through their values.
 */
namespace Rulette
{
    public class VelvovanTabs
    {
        // Regular wheel
        public static int[] ruletteWheel = { 0, 32, 15, 19, 4, 21, 2, 25,
                                             17, 34, 6, 27, 13, 36, 11,
                                             30, 8, 23, 10, 5, 24, 16,
                                             33, 1, 20, 14, 31, 9, 22,
                                             18, 29, 7, 28, 12, 35, 3, 26 };

        /// <summary>
        /// Has 37 entries, so it can be indexed by a number from 0 to 36. Each entry holds one, two
        /// or four values between 1 and 36; for example, index 8 gives {1, 3, 13, 15}.
        /// </summary>
        public static int[][] terminals = new int[][]
       {
            new int[] { 7 },
            new int[] { 8 },
            new int[] { 7, 9 },
            new int[] { 8 },
            new int[] { 11 },
            new int[] { 10, 12 },
            new int[] { 11 },
            new int[] { 2, 14 },
            new int[] { 1, 3, 13, 15 },
            new int[] { 2, 14 },
            new int[] { 5, 17 },
            new int[] { 4, 6, 16, 18 },
            new int[] { 5, 17 },
            new int[] { 8, 20 },
            new int[] { 7, 9, 19, 21 },
            new int[] { 8, 20 },
            new int[] { 11, 23 },
            new int[] { 10, 12, 22, 24 },
            new int[] { 11, 23 },
            new int[] { 14, 26 },
            new int[] { 13, 15, 25, 27 },
            new int[] { 14, 26 },
            new int[] { 17, 29 },
            new int[] { 16, 18, 30, 28 },
            new int[] { 17, 29 },
            new int[] { 20, 32 },
            new int[] { 19, 21, 31, 33 },
            new int[] { 20, 32 },
            new int[] { 23, 35 },
            new int[] { 22, 24, 34, 36 },
            new int[] { 23, 35 },
            new int[] { 26 },
            new int[] { 25, 27 },
            new int[] { 26 },
            new int[] { 29 },
            new int[] { 28, 30 },
            new int[] { 29 },
       };

        /// <summary>
        /// Ten values in five sign pairs: 1, 2, 3, 5 and 10, each followed by its negative.
        /// </summary>
        public static int[] logs = { 1, -1, 2, 
                                     -2, 3, -3, 
                                     5, -5, 10, -10 };

        /// <summary>
        /// These eight values are exactly the indexes whose terminals entry has four values, such
        /// as 8 and 29.
        /// </summary>
        public static int[] zero_zone = { 8, 11, 14, 17, 
                                          20, 23, 26, 29 };
    }
}
