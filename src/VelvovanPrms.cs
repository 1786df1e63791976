/*
 * Settings read by Velvovan_Model, which exposes them as Prms; the tests rely on these defaults
 * unless they set a value.
 */
namespace Rulette
{
    /// <summary>
    /// Настройки алгоритма Velvovan.
    /// </summary>
    public class VelvovanPrms
    {
        public bool ProgressEnable { get; set; } = true; //прогрессия Фибоначчи после проигрыша
        public int LenghtOfLogoStable { get; set; } = 3; //сколько ходов подряд логобаза должна совпадать
        public bool CheckZeroZone { get; set; } = false; //пропускать мнимые номера из нуль-зоны
    }
}
