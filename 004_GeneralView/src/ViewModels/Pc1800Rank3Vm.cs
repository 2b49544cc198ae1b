using Domin.Entities;

namespace GeneralView.ViewModels
{
    /// <summary>
    /// Expert setting of a Pc1800: the serial number (10002, 10003), the calibration coefficients
    /// (10006-10008) with the readings 15205-15207, and the commands 10112 and 10126.
    /// </summary>
    public class Pc1800Rank3Vm : DeviceSubViewModel<Pc1800M>
    {
        public Pc1800Rank3Vm(Pc1800M device, int chargerId, int inverterId, int[] chargerAddress, int[] inverterAddress, string portName) : base(device, chargerId, inverterId, chargerAddress, inverterAddress, portName)
        {
        }
    }
}
