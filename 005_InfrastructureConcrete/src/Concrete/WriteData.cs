namespace Infrastructure.Concrete
{
    /// <summary>
    /// One write request: Values null writes Value to one register (function 06), otherwise
    /// Values are written from Address on (function 16).
    /// </summary>
    public class WriteData
    {
        public byte DeviceId { get; }

        public ushort Address { get; }

        public ushort Value { get; }

        public ushort[] Values { get; }

        public WriteData(byte deviceId, ushort address, ushort value, ushort[] values = null)
        {
            DeviceId = deviceId;
            Address = address;
            Value = value;
            Values = values;
        }
    }
}
