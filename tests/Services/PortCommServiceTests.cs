/*
 * Drives PortCommService's scan, read, write and probe steps on a Courier bound to a
 * ModbusDevice's port. Scan tries each CommParams in turn; on an answer it sets the courier to
 * Working with the device type and the devices found. Read fills the courier's devices from the
 * rows of its type and counts the silent ones. Write drains the command queue into a text report.
 * ProbeValidRange keeps only the rows that every device answers.
 */
using System.Collections.Generic;
using System.Linq;
using Domin.Abstract;
using Domin.Entities;
using Domin.Mods;
using Infrastructure.Concrete;
using Prism.Ioc;
using Services.Concrete;
using Stubs.Device;
using Tests.TestSupport;
using Xunit;

namespace Tests.Services
{
    /// <summary>
    /// Through the device stand-in: a Ph1000 answering at id 5 on a pseudo-terminal. Ids 6 and 7
    /// stay silent.
    /// </summary>
    public class PortCommServiceTests
    {
        /// <summary>
        /// Resolved anew for each test, since xUnit builds a new class object for every test.
        /// </summary>
        private readonly PortCommService _service = TestContainer.Ensure().Resolve<PortCommService>();

        private static CommParams Params(ProtocolType protocol, string ids, int start) =>
            new CommParams { ProtocolType = protocol, PortBaudrate = 19200, DeviceIds = ids, ScanStartAddress = start, AfterScanTxWait = 10 };

        [Fact]
        public void ScanFindsThePh1000AndPutsThePortToWork()
        {
            using var device = new ModbusDevice(5);
            var c = new Courier(device.PortName);
            // Nothing answers the Pc1800 protocol, so the scan goes on to the Ph1000 one.
            _service.Scan(c, new[] { Params(ProtocolType.Pc1800, "1", 10000), Params(ProtocolType.Ph1000, "5", 20001) });

            // The port's baud rate is taken from the params that got the answer.
            Assert.Equal((PortStates.Working, DeviceType.Ph1000, 19200), (c.PortState, c.DeviceType, c.Port.BaudRate));
            var d = Assert.IsType<Ph1000M>(Assert.Single(c.Devices));
            // The new model is bound back to the courier that found it.
            Assert.Equal((5, c), (d.DeviceId, d.courier));
        }

        [Fact]
        public void ScanWithoutAnswerKeepsScanning()
        {
            using var device = new ModbusDevice(5);
            var c = new Courier(device.PortName);
            _service.Scan(c, new[] { Params(ProtocolType.Ph1000, "6", 20001) });

            // Without an answer, the courier stays in Scanning with no device type.
            Assert.Equal((PortStates.Scanning, DeviceType.None), (c.PortState, c.DeviceType));
            Assert.Empty(c.Devices);
        }

        [Fact]
        public void ReadFillsAnsweringDevicesAndCountsSilentOnes()
        {
            using var device = new ModbusDevice(5);
            device.Registers[20001] = 12;
            device.Registers[20002] = 345;
            device.Registers[20003] = 6;
            // 20004 is seeded only to show that it is left unread.
            device.Registers[20004] = 10;
            var d5 = new Ph1000M { DeviceId = 5 };
            var c = new Courier(device.PortName, PortStates.Working)
            {
                DeviceType = DeviceType.Ph1000,
                Devices = new List<DeviceModelBase> { d5, new Ph1000M { DeviceId = 7 } }
            };
            // Rows of other types are not read: 20004 stays unread.
            var rows = new[] { new InfoOfGetData(DeviceType.Ph1000, 15, 20001, 3, true), new InfoOfGetData(DeviceType.Ph5000, 6, 20004, 1, true) };

            _service.Read(c, rows);
            // Handle built the serial number from the three registers.
            Assert.Equal(("000120034500006", (short?)null, c), (d5.SerialNumber, d5.Hardwareversion, d5.courier));
            // Id 7 does not answer, so one fault is counted.
            Assert.Equal(1, c.FaultCnt);

            c.Devices = new List<DeviceModelBase> { d5 };
            _service.Read(c, rows);
            // With every device answering, FaultCnt is 0 again, so it reflects the latest read
            // rather than a running total.
            Assert.Equal(0, c.FaultCnt);
        }

        [Fact]
        public void QueuedWritesReachTheRegistersAndAreReported()
        {
            using var device = new ModbusDevice(5);
            var c = new Courier(device.PortName, PortStates.Working);
            // A single-register write of 1 to 20211.
            c.Commands.Enqueue(new WriteData(5, 20211, 1));
            // A multi-register write: 2300 goes to 20165 and 20 to the next register, 20166.
            c.Commands.Enqueue(new WriteData(5, 20165, 0, new ushort[] { 2300, 20 }));
            // No device answers at id 7, so this write fails.
            c.Commands.Enqueue(new WriteData(7, 20211, 1));

            _service.Write(c);

            Assert.Equal(new ushort[] { 1, 2300, 20 }, new[] { device.Registers[20211], device.Registers[20165], device.Registers[20166] });
            Assert.Empty(c.Commands);
            var lines = c.WriteResult.Split('\n').Select(l => l.Trim()).ToArray();
            // One report line per queued command.
            Assert.Equal(3, lines.Length);
            Assert.EndsWith("OK", lines[1]);
            Assert.Contains("Id:7 Addr:20211 Fail", lines[2]);
        }

        [Fact]
        public void ProbeKeepsTheCdy10414RowsEveryDeviceAnswers()
        {
            using var device = new ModbusDevice(4);
            var c = new Courier(device.PortName, PortStates.Working) { DeviceType = DeviceType.Cdy10414, Devices = new List<DeviceModelBase> { new Cdy10414M { DeviceId = 4 } } };
            var cdy = new InfoOfGetData(DeviceType.Cdy10414, 4, 20000, 17, true);
            var rows = new List<InfoOfGetData> { new InfoOfGetData(DeviceType.Ph1800, 4, 20000, 17, true), cdy };

            // Both rows span the same registers, yet only the row matching the courier's own type,
            // Cdy10414, is kept.
            Assert.Equal(new[] { cdy }, _service.ProbeValidRange(c, rows));
            c.Devices = new List<DeviceModelBase> { new Cdy10414M { DeviceId = 4 }, new Cdy10414M { DeviceId = 6 } };
            // The silent id 6 makes the Cdy row fail, so no row is kept.
            Assert.Empty(_service.ProbeValidRange(c, rows));
        }
    }
}
