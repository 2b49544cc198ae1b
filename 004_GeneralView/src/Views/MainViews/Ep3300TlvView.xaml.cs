namespace GeneralView.Views.MainViews
{
    /// <summary>
    /// Tab content of an Ep3300Tlv device, which the shell creates without a device: it takes the
    /// device from SendPortsObject. The diagram binds the model's own part properties.
    /// </summary>
    public partial class Ep3300TlvView : ModsViewBase
    {
        public Ep3300TlvView()
        {
            InitializeComponent();
            TakeDeviceFromSendPortsObject();
        }
    }
}
