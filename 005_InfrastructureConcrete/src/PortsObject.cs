namespace Infrastructure
{
    /// <summary>
    /// A port name with the device model read on it.
    /// </summary>
    public class PortsObject
    {
        public string PortName { get; }

        public object Device { get; }

        public PortsObject(string portName, object device)
        {
            PortName = portName;
            Device = device;
        }
    }
}
