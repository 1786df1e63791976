/*
 * Holds the logobase and terminals that a Velvovan model reports for display.
 */
namespace Rulette
{
    public class VelvovanInfoToShow
    {
        public int Log { get; set; } //текущая логобаза
        public int[] Terminals { get; set; } //терминалы последней ставки
    }
}
