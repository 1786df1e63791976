using System.Windows;
using System.Windows.Controls;

namespace Rulette
{
    /// <summary>
    /// Логика взаимодействия для MiniField.xaml
    /// </summary>
    public partial class MiniField : Window
    {
        /// <summary>
        /// Holds the main window this mini field is tied to, supplied once at construction.
        /// </summary>
        private MainForm parent;
        public MiniField(MainForm parent)
        {
            // Loads the XAML layout before the window is used.
            InitializeComponent();
            this.parent = parent;
        }
    }
}
