using Infrastructure;
using System;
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

        private void GetModType(Type obj)
        {
            // Only Ep3300M records get row counting.
            bool rowCountable = typeof(Ep3300M) == obj;
            Helper.DataGridColumnGenerate(obj, Grid, rowCountable);
        }
    }
}
