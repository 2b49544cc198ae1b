using Domin.Entities;

namespace GeneralView.ViewModels
{
    /// <summary>
    /// Primary setting of a Pc1800: charging and battery equalization (10101-10125).
    /// </summary>
    public class Pc1800Rank1Vm : DeviceSubViewModel<Pc1800M>
    {
        public Pc1800Rank1Vm(Pc1800M device, int chargerId, int inverterId, int[] chargerAddress, int[] inverterAddress, string portName) : base(device, chargerId, inverterId, chargerAddress, inverterAddress, portName)
        {
        }
    }
}
