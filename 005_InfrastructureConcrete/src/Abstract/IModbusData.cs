using System.Collections.Generic;
using Infrastructure.Concrete;

namespace Infrastructure.Abstract
{
    /// <summary>
    /// Modbus RTU reads and writes over one serial port
    /// </summary>
    public interface IModbusData
    {
        T ReadData<T>(IEnumerable<SegmentData> segment) where T : new();

        T ReadData<T>(IEnumerable<SegmentData> segment, T device);

        string WriteData(string writeCommand);
    }
}
