using Domin.Entities;

namespace GeneralView.ViewModels
{
    /// <summary>
    /// Battery setting of a Ph1100: the battery registers 10105-10116.
    /// </summary>
    public class Ph1100BatterySettingVm : DeviceSubViewModel<Ph1100M>
    {
        public Ph1100BatterySettingVm(Ph1100M device, int chargerId, int inverterId, int[] chargerAddress, int[] inverterAddress, string portName) : base(device, chargerId, inverterId, chargerAddress, inverterAddress, portName)
        {
        }
    }
}
