using System.ComponentModel;
using System.Windows;

namespace CC.Themes
{
    /// <summary>
    /// The shell keeps one instance and shows it again, so closing only hides it.
    /// </summary>
    public partial class ThemeSwitcher : Window
    {
        public ThemeSwitcher()
        {
            InitializeComponent();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            Hide();
        }
    }
}
