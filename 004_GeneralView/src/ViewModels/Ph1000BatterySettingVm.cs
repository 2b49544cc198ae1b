using Domin.Entities;

namespace GeneralView.ViewModels
{
    /// <summary>
    /// Battery setting of a Ph1000: the battery registers 10105-10116.
    /// </summary>
    public class Ph1000BatterySettingVm : DeviceSubViewModel<Ph1000M>
    {
        public Ph1000BatterySettingVm(Ph1000M device, int chargerId, int inverterId, int[] chargerAddress, int[] inverterAddress, string portName) : base(device, chargerId, inverterId, chargerAddress, inverterAddress, portName)
        {
        }
    }
}
