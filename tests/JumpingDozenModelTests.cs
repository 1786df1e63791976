using System.Drawing;
using System.Linq;
using Xunit;

namespace Rulette.Tests
{
    public class JumpingDozenModelTests
    {
        // The tested track alternates A B A B from the first spin, with a zero as the fourth spin;
        // the other track never repeats the place two back, so it never bets. The threshold's
        // random part (0-2) starts betting somewhere from the fifth to the seventh non-zero spin,
        // and the eighth surely bets on places 0 and 2. The last spin wins on place 0.
        [Theory]
        [InlineData(true, new[] { 1, 2, 13, 0, 14, 25, 26, 1, 4 })]
        [InlineData(false, new[] { 1, 13, 2, 0, 14, 3, 15, 1, 4 })]
        public void AlternatingTrackBetsEscalatesAndIsCreditedOnWin(bool columns, int[] spins)
        {
            var model = new JumpingDozenModel();
            IRouletteStrategyModel strategy = model;
            double? lastAmount = null;
            for (int i = 0; i < spins.Length - 1; i++)
            {
                double bankBefore = strategy.Bank;
                strategy.NextNumber(spins[i]);
                Bet bet = columns ? model.NewBetCol : model.NewBetDoz;
                Assert.Null(columns ? model.NewBetDoz : model.NewBetCol);
                if (i < 5)
                    Assert.Null(bet);
                if (bet == null)
                    continue;
                Assert.Equal(columns ? BetType.column : BetType.dozen, bet.type);
                Assert.Equal(lastAmount == null ? 1 : lastAmount * 3, bet.betAmount);
                Assert.Equal(bankBefore - 2 * bet.betAmount, strategy.Bank);
                lastAmount = bet.betAmount;
            }
            Bet last = columns ? model.NewBetCol : model.NewBetDoz;
            Assert.Equal(new[] { 0, 2 }, last.blockNumbers);

            strategy.NextNumber(spins[spins.Length - 1]);
            Assert.Equal(1, strategy.Bank); // 1 + 3 + ... + stake, twice over, then 3x stake back
            Assert.Null(columns ? model.NewBetCol : model.NewBetDoz);

            var grid = columns ? model.DgvCol : model.DgvDoz;
            Assert.Equal(spins.Length, grid.Rows.Count);
            Assert.Equal("3", grid.Rows[3].HeaderCell.Value);
            Assert.All(grid.Rows[3].Cells.Cast<System.Windows.Forms.DataGridViewCell>(), c =>
            {
                Assert.Equal(0, c.Value);
                Assert.Equal(Color.LightGray, c.Style.BackColor);
            });
            Assert.Equal(Color.Red, grid.Rows[7].Cells[0].Style.BackColor);
            Assert.Equal(Color.GreenYellow, grid.Rows[8].Cells[0].Style.BackColor);
            Assert.Equal(Color.LightGray, grid.Rows[8].Cells[1].Style.BackColor);
        }

        [Fact]
        public void SamePlaceTwiceBetsOnTheOtherTwo()
        {
            var model = new JumpingDozenModel();
            foreach (var n in new[] { 1, 4, 7, 10, 1, 4, 7 })
                model.NextNumber(n);
            Assert.Equal(new[] { 1, 2 }, model.NewBetCol.blockNumbers);
            Assert.Equal(new[] { 1, 2 }, model.NewBetDoz.blockNumbers);
        }

        [Fact]
        public void CloneGoesOnAloneWithItsOwnGrids()
        {
            var model = new JumpingDozenModel();
            foreach (var n in new[] { 1, 2, 13, 14, 25, 26, 1 })
                model.NextNumber(n);
            double bank = model.Bank;
            var clone = (JumpingDozenModel)model.Clone();
            Assert.Equal(Color.Red, clone.DgvCol.Rows[6].Cells[0].Style.BackColor);

            clone.NextNumber(4);
            Assert.Equal(1, clone.Bank);
            Assert.Equal(8, clone.DgvCol.Rows.Count);
            Assert.Equal(7, model.DgvCol.Rows.Count);
            Assert.Equal(bank, model.Bank);
            Assert.NotNull(model.NewBetCol);
        }
    }
}
