/*
 * Runs FlashHex against a simulated Modbus device on a port. The flasher first writes the register
 * type into register 20220. It then sends each prepared frame unchanged and reports progress once
 * per frame. When done it leaves the port closed. A CRC check and disposal of an unfinished
 * flasher are checked afterwards.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Domin.Entities.AppUsed;
using Domin.Mods.AppUsed;
using Stubs.Device;
using Tests.TestSupport;
using Xunit;

namespace Tests.Domain
{
    public class HexFlasherTests
    {
        [Fact]
        public void FlashHexEntersUpgradeModeThenSendsEveryFrame()
        {
            TestContainer.Ensure();
            WpfStandIn.Install();
            using var device = new ModbusDevice(4);
            var received = new ConcurrentQueue<byte[]>();
            // Every frame that is not handled as a register access is recorded here and answered
            // with the same fixed reply.
            device.OtherFrames = f => { received.Enqueue(f); return new byte[] { 4, 0x0A, 0x30, 0, 0, 0 }; };
            var image = new CustomFrame { SN = 4, Type = (byte)RegisterType.ARM, BaseAddress = 0x0800 };
            var frames = new List<byte[]>
            {
                HexFlasher.CalculateCrc16WithData(HexFlasher.BuildCommandFrame(image, 1, 0x0000, new byte[] { 1, 2, 3, 4 })),
                HexFlasher.CalculateCrc16WithData(HexFlasher.BuildCommandFrame(image, 1, 0x0004, new byte[] { 5, 6 }))
            };
            var progress = new List<int>();

            var flasher = new HexFlasher(device.PortName, 9600);
            flasher.FlashHex(frames, image, out string msg, progress.Add);

            Assert.Equal((ushort)RegisterType.ARM, device.Registers[20220]);
            Assert.Equal(frames, received);
            // There is one progress report per frame, with the values 1 and 2.
            Assert.Equal(new[] { 1, 2 }, progress);
            // The field is read directly to confirm that flashing closed the port.
            Assert.False(flasher._serialPort.IsOpen);
            // CRC-16/CCITT-FALSE check value.
            Assert.Equal(0x29B1, flasher.CalculateCrc16(Encoding.ASCII.GetBytes("123456789")));

            // Disposing a flasher that did not finish releases the port.
            using (flasher = new HexFlasher(device.PortName, 9600)) { }
            Assert.False(flasher._serialPort.IsOpen);
        }
    }
}
