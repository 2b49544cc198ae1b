using Domin.Entities;

namespace GeneralView.ViewModels
{
    /// <summary>
    /// Primary setting of a Ph1000: the clock (20201-20207) and the charge and discharge
    /// enables with their time windows (20106, 20108, 20133-20141).
    /// </summary>
    public class Ph1000Rank1Vm : DeviceSubViewModel<Ph1000M>
    {
        public Ph1000Rank1Vm(Ph1000M device, int chargerId, int inverterId, int[] chargerAddress, int[] inverterAddress, string portName) : base(device, chargerId, inverterId, chargerAddress, inverterAddress, portName)
        {
        }
    }
}
