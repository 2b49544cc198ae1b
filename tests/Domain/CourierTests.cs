/*
 * Tests Courier equality and how Initialize resets the state of a port.
 */
using System.Collections.Generic;
using Domin.Abstract;
using Domin.Entities;
using Domin.Mods;
using Infrastructure.Concrete;
using Tests.TestSupport;
using Xunit;

namespace Tests.Domain
{
    public class CourierTests
    {
        [Fact]
        public void CouriersOfOnePortAreOneKey()
        {
            // Equality goes by port name alone, ignoring case and port state, so the set finds
            // COM3 when asked for com3 in any state.
            var set = new HashSet<Courier> { new Courier("COM3") };
            Assert.Contains(new Courier("com3", PortStates.Disabled), set);
            Assert.DoesNotContain(new Courier("COM4"), set);
        }

        [Fact]
        public void InitializeLeavesAWorkingPortToScanAgain()
        {
            TestContainer.Ensure();
            var c = new Courier("COM3", PortStates.Working) { DeviceType = DeviceType.Ph1000, FaultCnt = 3, Devices = new List<DeviceModelBase> { new Ph1000M() } };
            c.Commands.Enqueue(new WriteData(5, 20211, 1));
            // Initialize moves a working port back to Scanning and clears the device type, fault
            // count, devices and queued commands; the disabled case below shows a disabled port
            // stays disabled.
            c.Initialize();
            Assert.Equal((PortStates.Scanning, DeviceType.None, 0, 0, 0), (c.PortState, c.DeviceType, c.FaultCnt, c.Devices.Count, c.Commands.Count));
            var disabled = new Courier("COM4", PortStates.Disabled);
            disabled.Initialize();
            Assert.Equal(PortStates.Disabled, disabled.PortState);
        }
    }
}
