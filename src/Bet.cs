/*
 * Describes one roulette stake and settles it. isWin checks a spin against the chosen numbers,
 * columns or dozens, and Clone gives a copy that can change on its own.
 */
using System;
using System.Collections.Generic;

namespace Rulette
{
    public class Bet : ICloneable
    {
        public bool pass = false; //пропуск хода, ставки нет
        /// <summary>
        /// Charged per entry, so 15 numbers at 1 cost 15 in total.
        /// </summary>
        public double betAmount = 0; //ставка на каждое поле
        public List<int> blockNumbers = new List<int>(); //номера, колонки или дюжины
        public BetType type = BetType.number;
        public string owner = ""; //название алгоритма

        public bool isWin(int number)
        {
            if (pass) return false;
            SpinResult spr = new SpinResult(number);
            switch (type)
            {
                case BetType.column: return blockNumbers.Contains(spr.Column);
                case BetType.dozen: return blockNumbers.Contains(spr.Dozen);
                default: return blockNumbers.Contains(number);
            }
        }

        public object Clone()
        {
            var copy = this.MemberwiseClone() as Bet;
            // Gives the copy its own list, so changing its numbers leaves the original's bet as it
            // was.
            copy.blockNumbers = new List<int>(this.blockNumbers);
            return copy;
        }
    }
}
