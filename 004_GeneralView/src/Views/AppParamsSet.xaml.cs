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
            var vm = new AppParamSetVm();
            // The view model sets IsWinClose once the settings are saved.
            vm.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(AppParamSetVm.IsWinClose) && vm.IsWinClose) Close();
            };
            this.DataContext = vm;
        }
    }
}
