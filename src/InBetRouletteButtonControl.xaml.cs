using System.Windows;
using System.Windows.Controls;

namespace Rulette
{
    /// <summary>
    /// Логика взаимодействия для InBetRouletteButtonControl.xaml
    /// </summary>
    public partial class InBetRouletteButtonControl : UserControl
    {
        private string btnName = "33";

        private string btnBet = "X";
        /// <summary>
        /// Plain CLR property rather than a dependency property: the setter writes the text
        /// straight into its TextBlock.
        /// </summary>
        public string BtnName 
            {
                get => btnName;              
                set => NameBlock.Text = btnName = value;              
            }
        public string BtnBet
        {
            get => btnBet;
            set => BetBlock.Text = btnBet = value;
        }
        
        public InBetRouletteButtonControl()
        {
            InitializeComponent();
            NameBlock.Text = btnName;
            BetBlock.Text = btnBet;
        }
    }
}
