using Domin.Entities;

namespace GeneralView.ViewModels
{
    /// <summary>
    /// Advance setting of a Ph1000: safety type, grid protection and reconnection limits, power
    /// control and frequency power limitation (20039, 20161-20200, 20215-20219).
    /// </summary>
    public class Ph1000Rank2Vm : DeviceSubViewModel<Ph1000M>
    {
        public Ph1000Rank2Vm(Ph1000M device, int chargerId, int inverterId, int[] chargerAddress, int[] inverterAddress, string portName) : base(device, chargerId, inverterId, chargerAddress, inverterAddress, portName)
        {
        }
    }
}
