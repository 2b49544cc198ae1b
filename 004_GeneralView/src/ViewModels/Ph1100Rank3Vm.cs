using Domin.Entities;

namespace GeneralView.ViewModels
{
    /// <summary>
    /// Calibration setting of a Ph1100: its clock (20201-20207).
    /// </summary>
    public class Ph1100Rank3Vm : DeviceSubViewModel<Ph1100M>
    {
        public Ph1100Rank3Vm(Ph1100M device, int chargerId, int inverterId, int[] chargerAddress, int[] inverterAddress, string portName) : base(device, chargerId, inverterId, chargerAddress, inverterAddress, portName)
        {
        }
    }
}
