/*
 * Holds the values HexFlasher sends: SN as Modbus slave and frame prefix, Type for upgrade mode,
 * BaseAddress in each frame.
 */
namespace Domin.Entities.AppUsed
{

    public class CustomFrame
    {
        public ushort FrameHeader { get; set; } 
        public uint StartAddress { get; set; }      // 4个字节
        public uint EndAddress { get; set; }        // 4个字节
        public ushort BaseAddress { get; set; }     // 2个字节
        public byte SN { get; set; }
        public byte Type { get; set; }
        public ushort Crc16 { get; set; }
    }
}
