using Domin.Abstract;
using Domin.Mods;

namespace GeneralView.ViewModels
{
    /// <summary>
    /// Inverter dialog of Ep180010414 and Cdy10414: the inverter registers (20002-20143) and the
    /// battery settings (10103-10111), since Ep180010414 has no charger dialog.
    /// </summary>
    public class Serial1800InverterVm : CommonWriteVm
    {
        public Serial1800InverterVm(Courier selectedCourier, DeviceModelBase device, int[] affectAddress) : base(selectedCourier, device, affectAddress)
        {
        }
    }
}
