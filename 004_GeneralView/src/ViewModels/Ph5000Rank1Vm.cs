using Domin.Entities;

namespace GeneralView.ViewModels
{
    /// <summary>
    /// Primary setting of a Ph5000: the clock (20201-20207), the Modbus address (20006), DRM,
    /// PV input, anti-reflux and split phase CT (20100, 20101, 20135, 20136).
    /// </summary>
    public class Ph5000Rank1Vm : DeviceSubViewModel<Ph5000M>
    {
        public Ph5000Rank1Vm(Ph5000M device, int chargerId, int inverterId, int[] chargerAddress, int[] inverterAddress, string portName) : base(device, chargerId, inverterId, chargerAddress, inverterAddress, portName)
        {
        }
    }
}
