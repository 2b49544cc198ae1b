using Domin.Entities;

namespace GeneralView.ViewModels
{
    /// <summary>
    /// Inverter setting of a Ph1100: safety type, DC mode, power limitation frequencies and the
    /// serial number (20161, 20039, 20215-20216, 20001-20003).
    /// </summary>
    public class Ph1100Rank2Vm : DeviceSubViewModel<Ph1100M>
    {
        public Ph1100Rank2Vm(Ph1100M device, int chargerId, int inverterId, int[] chargerAddress, int[] inverterAddress, string portName) : base(device, chargerId, inverterId, chargerAddress, inverterAddress, portName)
        {
        }
    }
}
