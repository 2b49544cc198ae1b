using System.Windows.Controls;

namespace GeneralView.Views.MainViews
{
    /// <summary>
    /// The solar charger readings of the 18-series models (Ph18ChargerModelBase, and Pv3500ProM by
    /// the same names), bound to Device.* of the tab view around it.
    /// </summary>
    public partial class Ph18ChargerReadings : UserControl
    {
        public Ph18ChargerReadings()
        {
            InitializeComponent();
        }
    }
}
