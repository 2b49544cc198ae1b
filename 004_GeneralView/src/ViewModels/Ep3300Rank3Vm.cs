using Domin.Entities;

namespace GeneralView.ViewModels
{
    /// <summary>
    /// Expert setting of an Ep3300: the calibration coefficients (31100-31105) and the serial
    /// number (31200, 31201), with the battery readings 30014 and 30015 shown beside them.
    /// </summary>
    public class Ep3300Rank3Vm : DeviceSubViewModel<Ep3300M>
    {
        public Ep3300Rank3Vm(Ep3300M device, int chargerId, int inverterId, int[] chargerAddress, int[] inverterAddress, string portName) : base(device, chargerId, inverterId, chargerAddress, inverterAddress, portName)
        {
        }
    }
}
