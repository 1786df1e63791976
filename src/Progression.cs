namespace Rulette
{
    /// <summary>
    /// Коэффициенты прогрессии ставок.
    /// </summary>
    public class Progression
    {
        public static int[] Fibonachi_Hard = { 1, 1, 2, 3, 5, 8, 13, 21, 34, 55 };
    }
}
