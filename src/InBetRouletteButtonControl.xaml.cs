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
        /// Plain CLR property rather than a dependency property, so it cannot be a binding target
        /// and raises no change notification when set.
        /// </summary>
        public string BtnName 
            {
                get => btnName;              
                set => btnName = value;              
            }
        public string BtnBet
        {
            get => btnBet;
            set => btnBet = value;
        }
        
        /// <summary>
        /// The XAML gives both TextBlocks no text; nothing shown here copies BtnName or BtnBet into
        /// them.
        /// </summary>
        public InBetRouletteButtonControl()
        {
            InitializeComponent();
        }
    }
}
