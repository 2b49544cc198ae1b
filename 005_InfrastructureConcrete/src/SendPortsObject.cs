using Prism.Events;

namespace Infrastructure
{
    /// <summary>
    /// A device read on a port.
    /// </summary>
    public class SendPortsObject : PubSubEvent<PortsObject>
    {
    }
}
