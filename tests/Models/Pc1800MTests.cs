/*
 * Reads two energy words into a Pc1800M through ModbusData from a ModbusDevice at id 1. Handle
 * then combines them into AccumulatedPvPower. The port is closed before Handle runs, so the total
 * comes from the filled properties alone.
 */
using System.IO.Ports;
using Domin.Entities;
using Infrastructure.Concrete;
using Stubs.Device;
using Tests.TestSupport;
using Xunit;

namespace Tests.Models
{
    public class Pc1800MTests
    {
        [Fact]
        public void ReadEnergyWordsAddUpToTheTotal()
        {
            TestContainer.Ensure();
            using var device = new ModbusDevice(1);
            device.Registers[15217] = 3;
            device.Registers[15218] = 25;
            var d = new Pc1800M();

            using (var modbus = new ModbusData(new SerialPort(device.PortName, 9600)))
                modbus.ReadData(new[] { new SegmentData { DeviceId = 1, BeginAddress = 15217, Length = 2 } }, d);
            d.Handle();

            // 3 and 25 must combine to 3002.5, compared to six places because the result is
            // floating point.
            Assert.Equal(3002.5, d.AccumulatedPvPower, 6);
        }
    }
}
