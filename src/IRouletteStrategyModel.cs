namespace Rulette
{
    /// <summary>
    /// Общее для алгоритмов ставок: главное окно передаёт им каждое выпавшее число.
    /// </summary>
    public interface IRouletteStrategyModel
    {
        string AlgName { get; }
        double Bank { get; }
        void NextNumber(int number);
    }
}
