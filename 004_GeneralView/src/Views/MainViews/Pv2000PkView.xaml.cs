namespace GeneralView.Views.MainViews
{
    /// <summary>
    /// Tab content of a Pv2000PK device, which the shell creates without a device: it takes the
    /// device from SendPortsObject. The diagram binds the model's own part properties.
    /// </summary>
    public partial class Pv2000PkView : ModsViewBase
    {
        public Pv2000PkView()
        {
            InitializeComponent();
            TakeDeviceFromSendPortsObject();
        }
    }
}
