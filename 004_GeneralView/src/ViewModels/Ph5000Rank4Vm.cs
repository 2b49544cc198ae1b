using Domin.Entities;

namespace GeneralView.ViewModels
{
    /// <summary>
    /// Calibration setting of a Ph5000: the calibration coefficients (20011-20047).
    /// </summary>
    public class Ph5000Rank4Vm : DeviceSubViewModel<Ph5000M>
    {
        public Ph5000Rank4Vm(Ph5000M device, int chargerId, int inverterId, int[] chargerAddress, int[] inverterAddress, string portName) : base(device, chargerId, inverterId, chargerAddress, inverterAddress, portName)
        {
        }
    }
}
