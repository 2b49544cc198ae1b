using System.Windows.Controls;

namespace GeneralView.Views.MainViews
{
    /// <summary>
    /// The inverter readings of the 18-series models (Ph18SeriesModelBase, and Pv3500ProM by the same
    /// names), bound to Device.* of the tab view around it.
    /// </summary>
    public partial class Ph18InverterReadings : UserControl
    {
        public Ph18InverterReadings()
        {
            InitializeComponent();
        }
    }
}
