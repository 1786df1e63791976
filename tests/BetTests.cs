/*
 * Checks Bet.isWin for each bet type, including that a passed bet never wins.
 */
using System.Collections.Generic;
using Xunit;

namespace Rulette.Tests
{
    public class BetTests
    {
        /// <summary>
        /// The cases show that columns and dozens are counted from 0: place 0 covers 34 and 12 but
        /// not 35 or 13, and zero belongs to neither.
        /// </summary>
        [Theory]
        [InlineData(BetType.number, 5, 5, false, true)]
        [InlineData(BetType.number, 5, 6, false, false)]
        [InlineData(BetType.number, 5, 5, true, false)]
        [InlineData(BetType.column, 0, 34, false, true)]
        [InlineData(BetType.column, 0, 35, false, false)]
        [InlineData(BetType.dozen, 0, 12, false, true)]
        [InlineData(BetType.dozen, 0, 13, false, false)]
        [InlineData(BetType.dozen, 0, 0, false, false)]
        [InlineData(BetType.column, 0, 0, false, false)]
        public void IsWinByType(BetType type, int place, int number, bool pass, bool expected)
        {
            var bet = new Bet() { type = type, pass = pass, blockNumbers = new List<int> { place } };
            Assert.Equal(expected, bet.isWin(number));
        }
    }
}
