/*
 * Tests the Intel HEX reader and the HexFlasher frame builders. The reader files each data record
 * under the extended address that was last set. The builders pad the data and append a Modbus CRC.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Domin.Entities.AppUsed;
using Xunit;

namespace Tests.Domain
{
    public class HexFileTests
    {
        [Fact]
        public async Task DataRecordsGoUnderTheLastExtendedAddress()
        {
            string path = Path.GetTempFileName();
            File.WriteAllLines(path, new[] { ":0100000055AA", ":020000040800F2", ":0400100001020304E2", ":00000001FF" });
            var map = new Dictionary<int, List<HexRecord>>();
            await new HexFileProcessor().ProcessHexFileAsync(path, map);
            // The first data record comes before any type 04 record and is filed under 0. The type
            // 04 record sets the upper address to 0x0800, so the next data record is filed under
            // that key with its own offset of 0x10.
            Assert.Equal(new[] { 0, 0x0800 }, map.Keys);
            Assert.Equal(new byte[] { 0x55 }, map[0].Single().Data);
            Assert.Equal(0x10, map[0x0800].Single().Address);
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, map[0x0800].Single().Data);
        }

        [Fact]
        public void ABlankOrShortLineIsNoRecord()
        {
            Assert.Throws<FormatException>(() => HexRecord.ParseRecord(""));
            // The length field promises four data bytes, but the line holds three and no checksum,
            // so it is rejected.
            Assert.Throws<FormatException>(() => HexRecord.ParseRecord(":04001000010203"));
        }

        [Fact]
        public void CommandFramePadsItsDataToAMultipleOfFour()
        {
            byte[] data = Enumerable.Range(1, 13).Select(i => (byte)i).ToArray();
            byte[] frame = HexFlasher.BuildCommandFrame(new CustomFrame { SN = 4, BaseAddress = 0x0800 }, 0x01, 0x10, data);
            // The 13 data bytes get three 0xFF bytes to reach 16. The base address 0x0800 and the
            // address 0x10 are written high byte first.
            Assert.Equal(new byte[] { 4, 0x0A, 1, 20, 0x08, 0x00, 0x00, 0x10 }.Concat(data).Concat(new byte[] { 0xFF, 0xFF, 0xFF }), frame);
        }

        [Fact]
        public void ModbusCrcIsAppendedLowByteFirst()
        {
            // The Modbus CRC-16 of 01 03 00 00 00 01 is 0x0A84, appended low byte first as 84 0A.
            Assert.Equal(new byte[] { 1, 3, 0, 0, 0, 1, 0x84, 0x0A }, HexFlasher.CalculateCrc16WithData(new byte[] { 1, 3, 0, 0, 0, 1 }));
        }
    }
}
