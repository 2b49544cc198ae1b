/*
 * Reads and writes Modbus registers over a serial port and copies read register values into the
 * properties of an object that carry ModbusAttribute. Both public ReadData overloads open the port
 * if it is closed, send one function 03 request per segment through the private ReadData, pause
 * between segments, and close the port in a finally block. WriteData sends a caller-built hex
 * command, checks the reply's CRC and returns the reply as hex text. Timeouts are counts of 100 ms
 * polls worked out by GetMaxLoop, and frame building and CRC checks go through ModbusDataHandler.
 */
using Infrastructure.Abstract;
using Infrastructure.Attributes;
using Infrastructure.Exceptions;
using Prism.Ioc;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Reflection;
using System.Text;
using System.Threading;

namespace Infrastructure.Concrete
{
    public class ModbusData : IDisposable, IModbusData
    {
        private readonly SerialPort _sp;

        /// <summary>
        /// Resolved from the Prism container when the object is built, so ContainerLocator must
        /// already be set up before any instance is created.
        /// </summary>
        private readonly ILogger _logger = ContainerLocator.Current.Resolve<ILogger>();

        private bool _mDisposed = false;

        /// <summary>
        /// 读取段间隔时间
        /// </summary>
        private readonly int betweenSegment = 100;

        public ModbusData(SerialPort sp)
        {
            _sp = sp;
        }

    /// <summary>
    /// Each access creates a new handler instance.
    /// </summary>
    private IModbusDataHandler Handler => new ModbusDataHandler();

    /// <summary>
    /// Get data array from segment
    /// </summary>
    public T ReadData<T>(IEnumerable<SegmentData> segment)
        where T : new()
    {
        try
        {
            if (_sp == null)
            {
                throw new Exception("Serial port is null.");
            }
            T device = new T();
            if (!_sp.IsOpen)
                _sp.Open();
            foreach (SegmentData info in segment)
            {
                // With the 2000 ms floor in GetMaxLoop, most segments get 20 polls; at 9600 baud
                // and 10 registers the sum is about 1050 ms, which rounds up to the floor.
                var maxLoop = GetMaxLoop(_sp.BaudRate, info.Length);

                ReadData(info.DeviceId, info.BeginAddress, info.Length, device, maxLoop);
                Thread.Sleep(betweenSegment);
            }

            return device;
        }
        finally
        {
            // The port is closed after success or failure, so every call opens and closes it
            // again.
            if (_sp != null)
            {
                if (_sp.IsOpen)
                {
                    _sp.Close();
                }
            }
        }
    }

    /// <exception cref="ModbusException"></exception>
    public string WriteData(string writeCommand)
    {
        if (string.IsNullOrWhiteSpace(writeCommand))
        {
            throw new ModbusException("[WriteData]:Parameter error");
        }
        // Removing 18 hex digits and dividing by 4 gives the register count; a 26-digit command
        // gives 8 / 4 = 2.
        var bytesLength = writeCommand.Replace(" ", "").Length - 18;

        var dataLength = bytesLength / 4;
        if (dataLength >= 254)
        {
            throw new ModbusException($"Data too many({dataLength}) to write,can not be more than 254");
        }

        try
        {

            if (!_sp.IsOpen)
                _sp.Open();
            int lengthIndex = 5;
            var bytesCMD = Handler.HexStringToBytes(writeCommand);
            // Index 5 is the low byte of the quantity field in a function 16 frame, and it is used
            // as the field count for the timeout.
            var maxLoop = GetMaxLoop(_sp.BaudRate, bytesCMD[lengthIndex]);
            _sp.Write(bytesCMD, 0, bytesCMD.Length);
            var loop = 0;
            // A function 06 or 16 reply is 8 bytes (id, function, address, value or quantity, CRC),
            // so a reply still arriving is waited for rather than cut short.
            while (_sp.BytesToRead < 8)
            {
                // If 8 bytes have not arrived after maxLoop polls, the write fails.
                if (loop >= maxLoop)
                    throw new ModbusException("[WriteData]:comm error");

                Thread.Sleep(100);
                loop++;
            }

            // Everything buffered is read, even if more than 8 bytes have arrived.
            var recevieRawBytes = new byte[_sp.BytesToRead];
            _sp.Read(recevieRawBytes, 0, recevieRawBytes.Length);
            if (!Handler.Crc16Check(recevieRawBytes))
            {
                throw new ModbusException("[WriteData]:Recevied data validation failure");
            }

            StringBuilder receieveFrames = new StringBuilder();
            foreach (byte item in recevieRawBytes)
            {
                // Each byte becomes two hex digits and a space, so bytes 01 10 give "01 10 " with
                // a trailing space.
                receieveFrames.Append(item.ToString("X2") + " ");
            }

            return receieveFrames.ToString();

        }
        finally
        {
            if (_sp.IsOpen)
                _sp.Close();
        }
    }

    /// <summary>
    /// Fills an object the caller already holds, so no new() constraint is needed and properties
    /// without a matching attribute keep their values.
    /// </summary>
    public T ReadData<T>(IEnumerable<SegmentData> segment, T device)
    {
        try
        {
            if (_sp == null)
            {
                throw new Exception("Serial port is null.");
            }
            if (!_sp.IsOpen)
            {
                _sp.Open();
            }
            foreach (SegmentData info in segment)
            {
                var maxLoop = GetMaxLoop(_sp.BaudRate, info.Length);

                ReadData(info.DeviceId, info.BeginAddress, info.Length, device, maxLoop);
                Thread.Sleep(betweenSegment);
            }

            return device;
        }
        finally
        {
            if (_sp != null)
            {
                if (_sp.IsOpen)
                {
                    _sp.Close();
                }
            }
        }
    }

    /// <exception cref="Exception"></exception>
    /// <exception cref="ModbusException"></exception>
    private void ReadData(int deviceId, int address, int count, object device,int maxLoop)
    {
        // Device 1, address 16 and count 2 give "01 03 0010 0002", which the handler turns into
        // the request bytes.
        var cmdDotNetHex = Handler.GenerateCrc16($"{deviceId:X2} 03 {address:X4} {count:X4}");
        _sp.Write(cmdDotNetHex, 0, cmdDotNetHex.Length);
        var loop = 0;
        // A reply is id, function, byte count, two bytes per register and two CRC bytes, so count
        // 2 expects 9 bytes; only an exact match ends the wait.
        while (_sp.BytesToRead != (count * 2 + 5))
        {
            // After 10 polls with nothing received, the device is treated as silent rather than
            // slow.
            if (loop >= 10 && _sp.BytesToRead == 0)
                throw new ModbusException("[ReadData]:comm error");

            if (loop >= maxLoop)
                throw new ModbusException("[ReadData]:Time out");

            Thread.Sleep(100);
            loop++;
        }

        var recevieRawBytes = new byte[_sp.BytesToRead];
        _sp.Read(recevieRawBytes, 0, recevieRawBytes.Length);
        var deviceType = device.GetType();
        // The id is checked before the CRC, so a reply from another device fails here.
        if (deviceId != recevieRawBytes[0])
            throw new Exception("Error return value ID");

        // On a CRC failure nothing is written and the read fails, so the device keeps its previous
        // values.
        if (Handler.Crc16Check(recevieRawBytes))
        {
            var returnValue = Handler.OriginalBytesToDataArray(recevieRawBytes, count);
            // 遍历键值对，写入
            var properties = deviceType.GetProperties();
            foreach (var prop in properties)
            {
                var propType = prop.PropertyType;
                var attrs = prop.GetCustomAttributes(typeof(ModbusAttribute), false);
                if (attrs.Length > 0)
                {
                    try
                    {
                        foreach (ModbusAttribute attr in attrs)
                        {
                            // The offset must fall inside the block just read: with address 0x10
                            // and count 2, attribute address 0x11 gives offset 1 and is used,
                            // while 0x12 gives 2 and is skipped.
                            if (attr.Address - address < count
                            && attr.Address - address >= 0)
                            {
                                if (attr.IsSigned)
                                {
                                    // Parsing base 16 into Int16 reads two's complement, so "FFFE"
                                    // gives -2. ChangeType needs the non-nullable type. The rounding
                                    // drops the binary error of the scaling (141 * 0.1 is 14.1).
                                    var newValue = Convert.ChangeType(
                                    Math.Round(Convert.ToInt16(returnValue[attr.Address - address], 16) * attr.Coefficient, 10),
                                        Nullable.GetUnderlyingType(propType) ?? propType);
                                    prop.SetValue(device, newValue, null);
                                }
                                else
                                {
                                    // Unsigned parsing reads "FFFE" as 65534 before it is scaled.
                                    var newValue = Convert.ChangeType(
                                    Math.Round(Convert.ToUInt16(returnValue[attr.Address - address], 16) * attr.Coefficient, 10),
                                        Nullable.GetUnderlyingType(propType) ?? propType);
                                    prop.SetValue(device, newValue, null);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // The first failing property ends the read, and the exception carries that
                        // property's name.
                        throw new ModbusException(prop.Name + "Err:" + ex.Message);
                    }
                }
            }
        }
        else
            throw new ModbusException("[ReadData]:Recevied data validation failure");
    }

    private int GetMaxLoop(int baudRate, int feildsCount)
    {
        // This is the bit time at 12 bits per byte over two bytes per field, plus two ms per field
        // and 1005 ms; at 9600 baud and 125 fields this is about 1567 ms.
        var waitMilliseconds = (1.0 / baudRate) * 1000 * 12 * feildsCount * 2 + feildsCount * 2 + 5 + 1000;
        return (int)Math.Round((waitMilliseconds > 2000 ? waitMilliseconds : 2000) / 100.0);
    }

    /// <summary>
    /// 释放对象所占用资源
    /// </summary>
    public void Dispose()
    {
        // 不传递值表明实际为显式释放
        Dispose(true);
        // 不需要非托管资源清理，GC可以忽略Finalize,关闭以优化性能
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// 释放对象所占用资源，传递参数为true表示显式释放，需释放全部托管和非托管资源
    /// 传递false则为隐式释放
    /// </summary>
    /// <param name="disposing"></param>
    private void Dispose(bool disposing)
    {
        //防止重复调用，只执行一次
        if (!this._mDisposed)
        {
            // 释放托管资源
            if (disposing)
            {
                // The port passed to the constructor is disposed here, so it cannot be used again
                // after this object is disposed.
                _sp.Dispose();
            }

            _mDisposed = true;
        }
    }

    ~ModbusData()
    {
        // The finalizer passes false, so the port is left to its own finalization.
        Dispose(false);
    }
    }
}
