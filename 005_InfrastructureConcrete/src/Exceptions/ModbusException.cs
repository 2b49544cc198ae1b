using System;

namespace Infrastructure.Exceptions
{
    /// <summary>
    /// A Modbus exchange failed.
    /// </summary>
    public class ModbusException : Exception
    {
        public ModbusException(string message) : base(message)
        {
        }
    }
}
