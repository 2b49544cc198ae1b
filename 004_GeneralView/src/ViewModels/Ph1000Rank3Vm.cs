using Domin.Entities;

namespace GeneralView.ViewModels
{
    /// <summary>
    /// Expert setting of a Ph1000: the serial number (20001-20003), clearing the accumulated data
    /// (20213) and the curve registers 10275-10289 that the Ph1000 charts draw.
    /// </summary>
    public class Ph1000Rank3Vm : DeviceSubViewModel<Ph1000M>
    {
        public Ph1000Rank3Vm(Ph1000M device, int chargerId, int inverterId, int[] chargerAddress, int[] inverterAddress, string portName) : base(device, chargerId, inverterId, chargerAddress, inverterAddress, portName)
        {
        }
    }
}
