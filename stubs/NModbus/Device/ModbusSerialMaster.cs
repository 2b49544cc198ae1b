// Stands in for NModbus4's Modbus.Device.ModbusSerialMaster (not served here): a Modbus RTU master on a serial port.
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;

namespace Modbus.Device
{
    /// <summary>
    /// Writes RTU frames to an open serial port and reads the device's reply with the port's own
    /// read timeout.
    /// </summary>
    public class ModbusSerialMaster
    {
        private readonly SerialPort _port;

        private ModbusSerialMaster(SerialPort port)
        {
            _port = port;
        }

        public static ModbusSerialMaster CreateRtu(SerialPort port)
        {
            return new ModbusSerialMaster(port);
        }

        /// <summary>
        /// Function 06: the device answers with an echo of the 8-byte request. A missing reply
        /// throws TimeoutException, any other reply IOException.
        /// </summary>
        public void WriteSingleRegister(byte slaveAddress, ushort registerAddress, ushort value)
        {
            byte[] request = new byte[8];
            request[0] = slaveAddress;
            request[1] = 0x06;
            request[2] = (byte)(registerAddress >> 8);
            request[3] = (byte)registerAddress;
            request[4] = (byte)(value >> 8);
            request[5] = (byte)value;
            ushort crc = Crc16(request, 6);
            request[6] = (byte)crc;
            request[7] = (byte)(crc >> 8);
            _port.Write(request, 0, request.Length);

            byte[] response = new byte[request.Length];
            int read = 0;
            while (read < response.Length)
            {
                read += _port.Read(response, read, response.Length - read);
            }
            if (!response.SequenceEqual(request))
                throw new IOException("Unexpected reply to write single register: " + BitConverter.ToString(response));
        }

        /// <summary>
        /// Modbus CRC-16 (polynomial 0xA001, start 0xFFFF) of the first <paramref name="length"/> bytes.
        /// </summary>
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
