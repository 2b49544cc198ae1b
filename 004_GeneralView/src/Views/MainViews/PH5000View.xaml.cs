using Domin.Entities;

namespace GeneralView.Views.MainViews
{
    /// <summary>
    /// Tab content of a Ph5000 device, a grid-tie PV inverter: the PV and AC part diagram and the
    /// live readings.
    /// </summary>
    public partial class PH5000View : ModsViewBase
    {
        public PH5000View(Ph5000M device)
        {
            InitializeComponent();
            Device = device;
        }
    }
}
