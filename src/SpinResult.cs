namespace Rulette
{
    /// <summary>
    /// Колонка и дюжина выпавшего числа, 0-2; у зеро обе равны -1.
    /// </summary>
    public class SpinResult
    {
        public int Column { get; }
        public int Dozen { get; }

        public SpinResult(int number)
        {
            Column = number == 0 ? -1 : (number - 1) % 3;
            Dozen = number == 0 ? -1 : (number - 1) / 12;
        }
    }
}
