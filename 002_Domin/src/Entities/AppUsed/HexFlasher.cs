/*
 * Flashes a device over a serial port. FlashHex first sends a Modbus RTU write to enter upgrade
 * mode. It then writes the prepared frames one at a time, resending each one until a 6-byte
 * acknowledgement arrives. BuildCommandFrame lays out a frame and CalculateCrc16WithData appends a
 * Modbus CRC. The serial port is the shared state: the constructor opens it, and the Modbus, send
 * and acknowledgement steps all use it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Ports;
using System.Threading;
using System.Windows;
using Domin.Abstract;
using Infrastructure.Abstract;
using Modbus.Device;
using Prism.Ioc;

namespace Domin.Entities.AppUsed
{
    /// <summary>
    /// The port is opened in the constructor and closed at the end of FlashHex, after every frame
    /// is acknowledged, or at Dispose.
    /// </summary>
    public class HexFlasher : IDisposable
    {

        public SerialPort _serialPort ;
        public readonly ILogger _logger = ContainerLocator.Current.Resolve<ILogger>();

        public HexFlasher(string portName, int baudRate)

        {




            // A busy or missing port therefore throws from the constructor. The one-second
            // timeouts bound each blocking read and write.
            _serialPort = new SerialPort(portName, baudRate);
            _serialPort.ReadTimeout = 1000; // 设置读取超时
            _serialPort.WriteTimeout = 1000; // 设置写入超时
            _serialPort.Open();
        }
        /// <summary>
        /// msg ends with the last status that was set, because frame sending overwrites the
        /// upgrade-mode result. progressCallback receives the count of acknowledged frames,
        /// starting at 1.
        /// </summary>
        public void FlashHex(List<byte[]> bufferToSend, CustomFrame customFrame,out string msg,Action<int> progressCallback,int addressUnitSize=1) {
            int count = 0;
            msg = string.Empty;
            try
            {
                if (!_serialPort.IsOpen)
                    _serialPort.Open();
                var dev = ModbusSerialMaster.CreateRtu(_serialPort);
                msg = "Entering upgrade mode";
                // Writes customFrame.Type to register 20220 of slave customFrame.SN. A failure is
                // only logged, and frame sending still goes ahead.
                dev.WriteSingleRegister(customFrame.SN , 20220, customFrame.Type);
            }
            catch (Exception e)
            {
                _logger.Info("modbus发送升级命令失败");
                msg = "Failed to enter upgrade mode";
                _logger.Info(e);
            }
            

            // 发送数据到设备
            foreach (var command in bufferToSend)
            {
                // Each frame gets up to 10 attempts, each with a 3000 ms ACK wait and a 1 s pause,
                // about 40 s in total. On failure the method returns early and the port stays open
                // until Dispose.
                if (!SendCommandWithRetries(command,10,3000,out msg))
                {
                    MessageBox.Show("Failed to send data");
                    return;
                }
                count++;
                progressCallback?.Invoke(count);
            }
            _serialPort.Close();
        }
        bool SendCommandWithRetries(byte[] command, int maxRetries, int timeout,out string msg)
        {
            for (int attempts = 0; attempts < maxRetries; attempts++)
            {
                try
                {
                    // Stale bytes are dropped first so that a late reply to an earlier attempt is
                    // not read as this frame's ACK.
                    _serialPort.DiscardInBuffer();
                    _serialPort.Write(command, 0, command.Length);
                    msg="send: " + BitConverter.ToString(command).Replace("-", " ");
                    _logger.Info("send: " + BitConverter.ToString(command).Replace("-", " "));
                    if (WaitForAckResponse(timeout))
                    {
                        return true; // 收到预期ACK
                    }
                    msg =($"No ACK received, retrying...Attempt number:{attempts + 1}");
                }
                catch (Exception ex) when (ex is TimeoutException || ex is InvalidOperationException)
                {
                    // Only timeout and port-state errors are retried. Any other exception
                    // propagates out of FlashHex.
                    msg=($"Error occurred during send or read: {ex.Message}. Retrying... Attempt number: {attempts + 1}");
                }

                // The pause also follows the last failed attempt.
                Thread.Sleep(1000); // 等待一段时间后重试
            }

            msg=("Maximum retry attempts reached");
            return false; // 已达最大重试次数
        }

        // 等待ACK响应
        bool WaitForAckResponse(int timeout)
        {
            byte[] buffer = new byte[6];
            var stopwatch = Stopwatch.StartNew();
            // Polls without sleeping until at least 6 bytes are buffered.
            while (stopwatch.ElapsedMilliseconds < timeout)
            {
                try
                {
                    if (_serialPort.BytesToRead >= buffer.Length)
                    {
                        _serialPort.Read(buffer, 0, buffer.Length);
                        // Any third byte other than 0x30 fails at once, without waiting out the
                        // timeout.
                        if (buffer[2] == 0x30)
                            return true; // Success response received
                        return false; // Error response received
                    }
                }
                catch (TimeoutException)
                {
                    // Timeout occurred while reading
                }
            }

            return false;
        }

        /// <summary>
        /// The frame is SN, 0x0A, Command, a length byte, BaseAddress and the low 16 bits of
        /// Address (each high byte first), then data padded with 0xFF. The length is the data
        /// length plus 4, rounded up to a multiple of 4: 10 data bytes give 16, so 12 data bytes
        /// follow and the frame is 20 bytes long. No CRC is added here.
        /// </summary>
        public static byte[] BuildCommandFrame(CustomFrame customFrame, byte Command, int Address, byte[] data)
        {
            List<byte> frame = new List<byte>();

            // SN
            frame.Add(customFrame.SN );

            // Header
            frame.Add(0x0A);

            // Command
            frame.Add(Command);

            // Length
            int lengthBase = data.Length + 4; // Length field + Base address + Data + CRC(not included)
            int lengthAligned = lengthBase % 4 == 0 ? lengthBase : lengthBase + (4 - (lengthBase % 4));
            // The cast keeps only the low byte, so lengths above 255 wrap around.
            frame.Add((byte)lengthAligned);

            // Base Address
            frame.Add((byte)(customFrame.BaseAddress >> 8));
            frame.Add((byte)(customFrame.BaseAddress & 0xFF));
            frame.Add((byte)(Address >> 8));
            frame.Add((byte)(Address & 0xFF));
            // Data (aligned with padding)
            byte[] paddedData = new byte[lengthAligned - 4]; // Data length is lengthBase - Length field - Base address
            Array.Copy(data, paddedData, data.Length);
            for (int i = data.Length; i < paddedData.Length; i++)
            {
                paddedData[i] = 0xFF; // Padding bytes, can be any value as long as it's consistent
            }
            frame.AddRange(paddedData);


            // Return the generated frame
            return frame.ToArray();
        }


        /// <summary>
        /// CRC-16 with polynomial 0x1021 and start value 0xFFFF, processed most significant bit
        /// first, with no final XOR.
        /// </summary>
        public ushort CalculateCrc16(byte[] data)
        {
            ushort crc = 0xFFFF;
            foreach (var b in data)
            {
                crc ^= (ushort)(b << 8);
                for (int i = 0; i < 8; i++)
                {
                    if ((crc & 0x8000) != 0)
                    {
                        crc = (ushort)((crc << 1) ^ 0x1021);
                    }
                    else
                    {
                        crc <<= 1;
                    }
                }
            }
            return crc;
        }
        /// <summary>
        /// Modbus CRC-16 with reflected polynomial 0xA001 and start value 0xFFFF. It returns a new
        /// array with the CRC appended low byte first.
        /// </summary>
        public static byte[] CalculateCrc16WithData(byte[] data)
        {
            ushort crc = 0xFFFF;
     

            foreach (var b in data)
            {
                crc ^= b;
                for (int i = 0; i < 8; i++)
                {
                    if ((crc & 0x0001) != 0)
                    {
                        crc = (ushort)((crc >> 1) ^ 0xA001);
                    }
                    else
                    {
                        crc >>= 1;
                    }
                }

            }

            byte[] dataWithCrc = new byte[data.Length + 2];
            Array.Copy(data, dataWithCrc, data.Length);
            dataWithCrc[dataWithCrc.Length - 2] = (byte)(crc & 0xFF); // CRC低位
            dataWithCrc[dataWithCrc.Length - 1] = (byte)((crc >> 8) & 0xFF); // CRC高位
            return dataWithCrc;
        }

        public void Dispose()
        {
            // Disposing the SerialPort also closes it if it is still open.
            _serialPort?.Dispose();
        }
    }
}
