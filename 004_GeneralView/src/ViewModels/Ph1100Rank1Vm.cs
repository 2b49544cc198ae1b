using Domin.Entities;

namespace GeneralView.ViewModels
{
    /// <summary>
    /// Enable setting of a Ph1100: the charge and discharge enables with their time windows
    /// (20106, 20108, 20133-20141) and clearing the accumulated data (20213).
    /// </summary>
    public class Ph1100Rank1Vm : DeviceSubViewModel<Ph1100M>
    {
        public Ph1100Rank1Vm(Ph1100M device, int chargerId, int inverterId, int[] chargerAddress, int[] inverterAddress, string portName) : base(device, chargerId, inverterId, chargerAddress, inverterAddress, portName)
        {
        }
    }
}
