using System.Collections.Generic;
using System.Linq;
using Domin.Abstract;
using Domin.Concrete;
using Domin.Entities;
using Domin.Mods;
using GeneralView.ViewModels.Charts;
using Prism.Ioc;
using Services.Concrete;
using Stubs.Device;
using Tests.TestSupport;
using Xunit;

namespace Tests.GeneralView
{
    /// <summary>
    /// The IV curve window draws the scan a Ph1100 on the device stand-in holds in 25301-25328.
    /// </summary>
    [Collection("Database")]
    public class Ph1100ChartTests
    {
        [DatabaseFact]
        public void TheChartDrawsTheIvScanReadWithTheSeededTable()
        {
            var service = TestContainer.Ensure().Resolve<PortCommService>();
            TestDatabase.Fresh();
            using var device = new ModbusDevice(4);
            var expected = new List<(double Voltage, double Current)>();
            for (int i = 0; i < 14; i++)
            {
                // Voltage rises by 25.0 V a point while the current falls by 0.35 A from 8.40 A.
                device.Registers[25301 + 2 * i] = (ushort)(250 * (i + 1));
                device.Registers[25302 + 2 * i] = (ushort)(840 - 35 * i);
                expected.Add((25.0 * (i + 1), (840 - 35 * i) / 100.0));
            }
            var d = new Ph1100M { DeviceId = 4 };
            var c = new Courier(device.PortName, PortStates.Working) { DeviceType = DeviceType.Ph1100, Devices = new List<DeviceModelBase> { d } };
            using (var uw = new UnitOfWork()) service.Read(c, uw.GetDataInfoRepository.Retrieve().ToList());

            var vm = new Ph1100ChartVm(d);
            Assert.Equal(expected, vm.Curve);
            Assert.Equal((350.0, 8.4), (vm.MaxVoltage, vm.MaxCurrent));
        }
    }
}
