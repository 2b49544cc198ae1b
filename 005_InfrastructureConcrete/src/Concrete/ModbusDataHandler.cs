using System;
using Infrastructure.Abstract;

namespace Infrastructure.Concrete
{
    /// <summary>
    /// Modbus RTU frame handling. The CRC16 (polynomial 0xA001, start 0xFFFF) goes on the wire low
    /// byte first.
    /// </summary>
    public class ModbusDataHandler : IModbusDataHandler
    {
        public byte[] HexStringToBytes(string hex)
        {
            hex = hex.Replace(" ", "");
            var bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            }
            return bytes;
        }

        public byte[] GenerateCrc16(string hex)
        {
            var data = HexStringToBytes(hex);
            var crc = Crc16(data, data.Length);
            var frame = new byte[data.Length + 2];
            data.CopyTo(frame, 0);
            frame[data.Length] = (byte)(crc & 0xFF);
            frame[data.Length + 1] = (byte)(crc >> 8);
            return frame;
        }

        /// <summary>
        /// A frame too short to hold a CRC fails, as a reply cut short does.
        /// </summary>
        public bool Crc16Check(byte[] frame)
        {
            if (frame == null || frame.Length < 3)
                return false;
            var crc = Crc16(frame, frame.Length - 2);
            return frame[frame.Length - 2] == (byte)(crc & 0xFF) && frame[frame.Length - 1] == (byte)(crc >> 8);
        }

        /// <summary>
        /// The registers follow the id, function and byte count, high byte first: "00FA" for 250.
        /// </summary>
        public string[] OriginalBytesToDataArray(byte[] reply, int count)
        {
            var values = new string[count];
            for (int i = 0; i < count; i++)
            {
                values[i] = reply[3 + i * 2].ToString("X2") + reply[4 + i * 2].ToString("X2");
            }
            return values;
        }

        private static ushort Crc16(byte[] data, int length)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < length; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
                }
            }
            return crc;
        }
    }
}
