using Domin.Entities;

namespace GeneralView.ViewModels
{
    /// <summary>
    /// Advance setting of a Ph5000: the grid-tie safety type (20161), the grid protections
    /// (20165-20181), reconnect and start delay (20183, 20184), power and PF settings (20191-20194),
    /// connect and reconnect limits (20195-20199, 20221-20224), 20212 and 20213.
    /// </summary>
    public class Ph5000Rank2Vm : DeviceSubViewModel<Ph5000M>
    {
        public Ph5000Rank2Vm(Ph5000M device, int chargerId, int inverterId, int[] chargerAddress, int[] inverterAddress, string portName) : base(device, chargerId, inverterId, chargerAddress, inverterAddress, portName)
        {
        }
    }
}
