using GeneralView.ViewModels;
using System.Windows;

namespace GeneralView.Views
{
    /// <summary>
    /// AppParamsSet.xaml 的交互逻辑
    /// </summary>
    public partial class AppParamsSet : Window
    {
        public AppParamsSet()
        {
            InitializeComponent();
            // Owned by the main window, so it stays above it and closes with it.
            this.Owner = Application.Current.MainWindow;
            this.DataContext = new AppParamSetVm();
        }
    }
}
