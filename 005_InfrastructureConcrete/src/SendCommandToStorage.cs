using System.Collections.Generic;
using Infrastructure.Concrete;
using Prism.Events;

namespace Infrastructure
{
    /// <summary>
    /// Write requests for the port named by the key.
    /// </summary>
    public class SendCommandToStorage : PubSubEvent<KeyValuePair<string, List<WriteData>>>
    {
    }
}
