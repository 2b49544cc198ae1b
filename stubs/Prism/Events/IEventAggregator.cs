// Stands in for Prism.Events.IEventAggregator (Prism is not served here).
namespace Prism.Events
{
    /// <summary>
    /// Hands out one event instance per event type.
    /// </summary>
    public interface IEventAggregator
    {
        TEvent GetEvent<TEvent>() where TEvent : EventBase, new();
    }
}
