using System.Windows;
using System.Windows.Controls;
using Domin.Entities;
using GeneralView.ViewModels;

namespace GeneralView.Views
{
    /// <summary>
    /// ComParmsSetttingView.xaml 的交互逻辑
    /// One row per protocol. Confirm stores the rows and closes the window it is given.
    /// </summary>
    public partial class ComParmsSetttingView : Window
    {
        public ComParmsSetttingView()
        {
            InitializeComponent();
            // The shell opens this window without owner or view model.
            this.Owner = Application.Current.MainWindow;
            this.DataContext = new ComParmsSettingVm();
        }

        // Id keys the stored row and the protocol picks the defaults and read-table rows: neither is
        // edited.
        private void DataGrid_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            e.Column.IsReadOnly = e.PropertyName == nameof(CommParams.Id) || e.PropertyName == nameof(CommParams.ProtocolType);
        }
    }
}
