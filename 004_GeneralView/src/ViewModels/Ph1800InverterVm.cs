using Domin.Abstract;
using Domin.Mods;

namespace GeneralView.ViewModels
{
    /// <summary>
    /// Inverter dialog of a Ph1800: the inverter registers (20002-20143); the battery settings
    /// are in its charger dialog.
    /// </summary>
    public class Ph1800InverterVm : CommonWriteVm
    {
        public Ph1800InverterVm(Courier selectedCourier, DeviceModelBase device, int[] affectAddress) : base(selectedCourier, device, affectAddress)
        {
        }
    }
}
