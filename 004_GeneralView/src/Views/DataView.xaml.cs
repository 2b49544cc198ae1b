using Infrastructure;
using System;
using System.Windows;
using System.Windows.Controls;
using Prism.Ioc;
using Prism.Events;
using Domin.Entities;

namespace GeneralView.Views
{
    /// <summary>
    /// DataView.xaml 的交互逻辑
    /// </summary>
    public partial class DataView : UserControl
    {
        public DataView()
        {
            InitializeComponent();

            // Each type delivered through this event rebuilds the grid's columns.
            ContainerLocator.Current.Resolve<IEventAggregator>().GetEvent<ViewModelDeliveryToView>().Subscribe(GetModType);
        }

        // The view model is a DataViewModel<T> of any T; once loaded it delivers T, which builds
        // the columns.
        private void DataView_Loaded(object sender, RoutedEventArgs e)
        {
            ((dynamic)DataContext).ViewLoadedCommand.Execute(null);
        }

        private void GetModType(Type type)
        {
            // Only Ep3300M records get row counting.
            bool rowCountable = typeof(Ep3300M) == type;
            Helper.DataGridColumnGenerate(type, Grid, rowCountable);
        }
    }
}
