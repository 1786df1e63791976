/*
 * Drives MainForm through its controls, found by name, to check that spin entry is checked before
 * any model sees it.
 */
using System.Windows.Forms;
using Xunit;

namespace Rulette.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void SpinEntryMovesTheModelsAndABadEntryIsRefused()
        {
            using (var form = new MainForm())
            {
                form.Show();
                var spinBox = (TextBox)form.Controls.Find("spinBox", true)[0];
                var spinButton = (Button)form.Controls.Find("spinButton", true)[0];
                var message = form.Controls.Find("messageLabel", true)[0];
                var grid = (DataGridView)form.Controls.Find("DgvCol", true)[0];
                var log = form.Controls.Find("logBox", true)[0];

                // Text, 37 and -1 must each show a message and leave the grid and the log empty.
                foreach (var bad in new[] { "abc", "37", "-1" })
                {
                    spinBox.Text = bad;
                    spinButton.PerformClick();
                    Assert.NotEqual("", message.Text);
                    Assert.Equal(0, grid.Rows.Count);
                    Assert.Equal("", log.Text);
                }

                // A valid spin clears the message, adds one grid row and is logged. The Velvovan
                // bank stays at 0 because no bet is placed this early.
                spinBox.Text = "5";
                spinButton.PerformClick();
                Assert.Equal("", message.Text);
                Assert.Equal(1, grid.Rows.Count);
                Assert.Contains("Выпало число 5", log.Text);
                Assert.Contains("Velvovan: банк 0", form.Controls.Find("stateLabel", true)[0].Text);
            }
        }
    }
}
