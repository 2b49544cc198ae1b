namespace GeneralView.Views.MainViews
{
    /// <summary>
    /// Tab content of a Pv3500Pro device, which the shell creates without a device: it takes the
    /// device from SendPortsObject and shows the 18-series readings, whose names Pv3500ProM shares.
    /// </summary>
    public partial class PV3500View : ModsViewBase
    {
        public PV3500View()
        {
            InitializeComponent();
            TakeDeviceFromSendPortsObject();
        }
    }
}
