/*
 * Shows a WPF mini roulette field with one button per number. Buttons are marked "X" wherever any
 * current bet from the parent form would win. The marks are rebuilt when the window opens and
 * again on each NumberEntered from the parent, until the window closes.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Rulette
{
    /// <summary>
    /// Логика взаимодействия для MiniField.xaml
    /// </summary>
    public partial class MiniField : Window
    {
        private MainForm parent;
        /// <summary>
        /// This is indexed by the number itself, from 0 to 36.
        /// </summary>
        private InBetRouletteButtonControl[] buttons = new InBetRouletteButtonControl[37];
        public MiniField(MainForm parent)
        {
            InitializeComponent();
            this.parent = parent;

            // Поле: зеро слева на три ряда, дальше 12 столбцов по 3 номера, 3 наверху, 1 внизу.
            for (int i = 0; i < 13; i++)
                Field.ColumnDefinitions.Add(new ColumnDefinition());
            for (int i = 0; i < 3; i++)
                Field.RowDefinitions.Add(new RowDefinition());
            for (int number = 0; number <= 36; number++)
            {
                var button = new InBetRouletteButtonControl() { BtnName = number.ToString() };
                if (number == 0)
                    Grid.SetRowSpan(button, 3);
                else
                {
                    // For example, 1 goes to column 1 and row 2 at the bottom, 3 goes to column 1
                    // and row 0, and 36 goes to column 12 and row 0.
                    Grid.SetColumn(button, (number - 1) / 3 + 1);
                    Grid.SetRow(button, 2 - (number - 1) % 3);
                }
                Field.Children.Add(button);
                buttons[number] = button;
            }

            // The handler is kept in a variable so the same delegate can be unsubscribed on
            // Closed, so the parent stops calling ShowBets on a closed window.
            System.EventHandler onNumber = (s, e) => ShowBets();
            parent.NumberEntered += onNumber;
            Closed += (s, e) => parent.NumberEntered -= onNumber;
            ShowBets();
        }

        // "X" на каждом номере, на котором выиграла бы одна из текущих ставок.
        private void ShowBets()
        {
            // The bets are read once per refresh, and each number is tested with isWin against
            // every non-null bet.
            var bets = parent.CurrentBets;
            for (int number = 0; number <= 36; number++)
                buttons[number].BtnBet = bets.Any(bet => bet != null && bet.isWin(number)) ? "X" : "";
        }
    }
}
