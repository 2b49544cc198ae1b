using Domin.Entities;

namespace GeneralView.ViewModels
{
    /// <summary>
    /// Expert setting of a Ph5000: the serial number (20001-20003), the function enable (20160),
    /// P-U, power speeds and the P/Q curves (20182, 20185-20190, 20216-20219, 20225-20240), 20214 and
    /// 20220.
    /// </summary>
    public class Ph5000Rank3Vm : DeviceSubViewModel<Ph5000M>
    {
        public Ph5000Rank3Vm(Ph5000M device, int chargerId, int inverterId, int[] chargerAddress, int[] inverterAddress, string portName) : base(device, chargerId, inverterId, chargerAddress, inverterAddress, portName)
        {
        }
    }
}
