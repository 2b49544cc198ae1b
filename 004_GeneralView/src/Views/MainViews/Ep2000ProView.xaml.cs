namespace GeneralView.Views.MainViews
{
    /// <summary>
    /// Tab content of an Ep2000Pro device, which the shell creates without a device: it takes the
    /// device from SendPortsObject.
    /// </summary>
    public partial class Ep2000ProView : ModsViewBase
    {
        public Ep2000ProView()
        {
            InitializeComponent();
            TakeDeviceFromSendPortsObject();
        }
    }
}
