using System.Windows;
using GeneralView.ViewModels;

namespace GeneralView.Views
{
    /// <summary>
    /// LoginView.xaml 的交互逻辑
    /// The caller gives the LoginVm. A successful login changes the user, and the shell then closes
    /// every window it owns, this one included.
    /// </summary>
    public partial class LoginView : Window
    {
        public LoginView()
        {
            InitializeComponent();
        }

        // PasswordBox.Password is not a dependency property, so it is handed on here.
        private void PwdBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            ((LoginVm)DataContext).Pwd = PwdBox.Password;
        }
    }
}
