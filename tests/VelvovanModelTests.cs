/*
 * Pins down Velvovan_Model through its public members: how GetLogBase picks an offset, when a
 * stable logobase becomes a bet on terminals and their neighbours, how the bank moves, how
 * ProgressEnable steps the stake, and that Clone branches without touching the original.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Rulette.Tests
{
    public class VelvovanModelTests
    {
        // Offsets 1, 1, 1 between 0, 1, 7, 1, 7 make the logobase stable at the fifth spin.
        private static readonly int[] StableRun = { 0, 1, 7, 1, 7 };

        /// <summary>
        /// Each case gives the current spin, the previous spin and the expected logobase; with
        /// CheckZeroZone on, the result for 1 after 7 moves from 1 to 2.
        /// </summary>
        [Theory]
        [InlineData(9, 0, false, 2)]
        [InlineData(4, 0, false, -10)] // only the last offset fits
        [InlineData(0, 12, false, 0)]
        [InlineData(1, 7, false, 1)]
        [InlineData(1, 7, true, 2)] // 7 + 1 = 8 lies in the zero zone
        public void GetLogBaseTakesTheFirstFittingOffset(int current, int previous, bool checkZeroZone, int expected)
        {
            var model = new Velvovan_Model();
            model.Prms.CheckZeroZone = checkZeroZone;
            Assert.Equal(expected, model.GetLogBase(current, previous));
        }

        [Fact]
        public void StableLogobaseBetsOnTerminalsAndWinsThirtySixFold()
        {
            var model = new Velvovan_Model();
            IRouletteStrategyModel strategy = model;
            var log = new List<string>();
            // Collects each InfoString change so the log text can be checked afterwards.
            model.PropertyChanged += (s, e) => { if (e.PropertyName == "InfoString") log.Add(model.InfoString); };
            foreach (var n in StableRun.Take(4))
                strategy.NextNumber(n);
            // Four spins are not enough, so the bet is a pass and nothing is charged.
            Assert.True(model.CurrentBet.pass);
            Assert.Equal(0, strategy.Bank);

            strategy.NextNumber(7);
            // 7 + 1 = 8: terminals 1, 3, 13, 15 with a neighbour each side, and 8 with its own.
            Assert.Equal(new[] { 1, 3, 8, 13, 15, 19, 20, 23, 26, 27, 30, 32, 33, 35, 36 }, model.CurrentBet.blockNumbers.OrderBy(x => x));
            Assert.Equal(1, model.CurrentBet.betAmount);
            // The fifteen numbers at stake 1 are charged up front, so the bank falls from 0 to
            // -15.
            Assert.Equal(-15, strategy.Bank);
            Assert.Equal(1, model.Info.Log);
            Assert.Equal(new[] { 1, 3, 13, 15 }, model.Info.Terminals);
            Assert.Contains("Новая логобаза : 1", log);

            strategy.NextNumber(1); // won: +36, then 14 numbers around 1 + 1 = 2
            Assert.Equal(-15 + 36 - 14, strategy.Bank);
        }

        [Theory]
        [InlineData(true, new double[] { 1, 2, 3 })]
        [InlineData(false, new double[] { 1, 1, 1 })]
        public void LossesStepTheFibonacciStakeOnlyWithProgressEnable(bool progress, double[] stakes)
        {
            var model = new Velvovan_Model();
            model.Prms.ProgressEnable = progress;
            var log = new List<string>();
            model.PropertyChanged += (s, e) => { if (e.PropertyName == "InfoString") log.Add(model.InfoString); };
            var amounts = new List<double>();
            // Losing to 34 and then to 7 gives placed stakes of 1, 2, 3 with the Fibonacci
            // progression; without it they stay at 1.
            foreach (var n in StableRun.Concat(new[] { 34, 7 }))
            {
                model.NextNumber(n);
                if (!model.CurrentBet.pass)
                    amounts.Add(model.CurrentBet.betAmount);
            }
            Assert.Equal(stakes, amounts);
            Assert.Equal(progress, log.Contains("Коффициент прогрессии = 3"));
        }

        [Fact]
        public void CloneGoesOnWithoutChangingTheOriginal()
        {
            var model = new Velvovan_Model();
            foreach (var n in StableRun)
                model.NextNumber(n);
            var clone = (Velvovan_Model)model.Clone();
            // The clone's bet list must be a separate object, so its later spins cannot rewrite
            // the original's bet.
            Assert.NotSame(model.CurrentBet.blockNumbers, clone.CurrentBet.blockNumbers);

            clone.NextNumber(1);
            // The clone wins on 1 as in the stable-run test: -15 + 36 - 14 = 7. The original keeps
            // bank -15, five counted spins and its 15 numbers.
            Assert.Equal(7, clone.Bank);
            Assert.Equal(-15, model.Bank);
            Assert.Equal(5, model.count);
            Assert.Equal(15, model.CurrentBet.blockNumbers.Count);
        }
    }
}
