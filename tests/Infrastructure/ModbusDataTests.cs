/*
 * Runs ModbusData over a serial port against a ModbusDevice answering at id 1, whose register
 * table is both seeded and checked. Reads map registers onto Modbus-attributed properties using
 * their ratio and sign. Writes send CRC-framed hex text and return the reply text. The device's
 * ReplyId, BadCrc and ReplyGapMs switches make it answer with the wrong id, a corrupt frame or a
 * split reply, and the exception messages for each are pinned. xUnit builds a new instance for
 * each test, so the constructor reseeds the registers and Dispose closes the port and the device
 * every time.
 */
using System;
using System.IO.Ports;
using Infrastructure.Attributes;
using Infrastructure.Concrete;
using Infrastructure.Exceptions;
using Stubs.Device;
using Tests.TestSupport;
using Xunit;

namespace Tests.Infrastructure
{
    /// <summary>
    /// ModbusData against the device stand-in on a pseudo-terminal.
    /// </summary>
    public class ModbusDataTests : IDisposable
    {
        public class Sample
        {
            [Modbus(100, 0.1)] public double? Voltage { get; set; }
            [Modbus(101, 1, true)] public short? Current { get; set; }
            [Modbus(200)] public int? Energy { get; set; }
            [Modbus(201, dataConvertRatio: 0.01, readOnly: true)] public double? Temperature { get; set; }
        }

        /// <summary>
        /// Two blocks of two registers each, at 100 and 200, cover all four Sample addresses.
        /// </summary>
        private static readonly SegmentData[] Segments =
        {
            new SegmentData { DeviceId = 1, BeginAddress = 100, Length = 2 },
            new SegmentData { DeviceId = 1, BeginAddress = 200, Length = 2 }
        };

        private readonly ModbusDevice _device = new ModbusDevice(1);
        private readonly ModbusData _modbus;

        public ModbusDataTests()
        {
            TestContainer.Ensure();
            _modbus = new ModbusData(new SerialPort(_device.PortName, 9600));
            _device.Registers[100] = 141;
            _device.Registers[101] = 0xFFFE;
            // The same 0xFFFE is seeded at 101 and 200, so Current and Energy show the same bits
            // read as signed and as unsigned.
            _device.Registers[200] = 0xFFFE;
            // 0xFF9C is -100 as a signed 16-bit value.
            _device.Registers[201] = 0xFF9C;
        }

        public void Dispose()
        {
            _modbus.Dispose();
            _device.Dispose();
        }

        [Fact]
        public void ReadingSegmentsFillsPropertiesWithCoefficientAndSign()
        {
            var s = _modbus.ReadData<Sample>(Segments);

            // 141 × 0.1 = 14.1.
            Assert.Equal(14.1, s.Voltage);
            Assert.Equal((short)-2, s.Current);
            Assert.Equal(65534, s.Energy);
            // -100 × 0.01 = -1.0, compared to six places because the product is floating point.
            Assert.Equal(-1.0, s.Temperature.Value, 6);
        }

        [Fact]
        public void WriteFrameChangesRegisterAndReturnsReply()
        {
            // The request writes two registers starting at 0x0064 (address 100) with the values 5
            // and 6. GenerateCrc16 appends the CRC, and BitConverter's dashes become spaces to
            // give the hex text WriteData takes.
            var frame = BitConverter.ToString(new ModbusDataHandler().GenerateCrc16("01 10 0064 0002 04 0005 0006")).Replace("-", " ");

            var reply = _modbus.WriteData(frame);

            // A function 0x10 reply echoes the id, function, start and count, followed by its own
            // CRC, so only this prefix is fixed.
            Assert.StartsWith("01 10 00 64 00 02 ", reply);
            Assert.Equal(5, _device.Registers[100]);
            Assert.Equal(6, _device.Registers[101]);

            // A reply that arrives in two parts is read whole.
            _device.ReplyGapMs = 300;
            // A function 0x06 reply echoes the whole request, so it equals the frame plus the
            // trailing space of the reply text.
            frame = BitConverter.ToString(new ModbusDataHandler().GenerateCrc16("01 06 0064 0007")).Replace("-", " ");
            Assert.Equal(frame + " ", _modbus.WriteData(frame));
            Assert.Equal(7, _device.Registers[100]);
        }

        [Fact]
        public void WrongReplyIdThrowsAndBadCrcFailsKeepingOldValues()
        {
            _device.ReplyId = 2;
            // A wrong reply id raises a plain Exception, not a ModbusException.
            Assert.Equal("Error return value ID", Assert.Throws<Exception>(() => _modbus.ReadData<Sample>(Segments)).Message);

            _device.ReplyId = null;
            _device.BadCrc = true;
            var s = new Sample { Voltage = 7 };
            Assert.Equal("[ReadData]:Recevied data validation failure", Assert.Throws<ModbusException>(() => _modbus.ReadData(Segments, s)).Message);
            // The failed check leaves the target object untouched: the old Voltage stays and
            // Current is never filled.
            Assert.Equal(7, s.Voltage);
            Assert.Null(s.Current);
            // This frame is written as hex without spaces.
            var frame = BitConverter.ToString(new ModbusDataHandler().GenerateCrc16("01 06 0064 0005")).Replace("-", "");
            Assert.Equal("[WriteData]:Recevied data validation failure", Assert.Throws<ModbusException>(() => _modbus.WriteData(frame)).Message);
        }

        [Fact]
        public void SilentDeviceIsACommError()
        {
            var other = new[] { new SegmentData { DeviceId = 9, BeginAddress = 100, Length = 2 } };

            // No device answers at id 9, so the read ends in a comm error.
            Assert.Equal("[ReadData]:comm error", Assert.Throws<ModbusException>(() => _modbus.ReadData<Sample>(other)).Message);
        }
    }
}
