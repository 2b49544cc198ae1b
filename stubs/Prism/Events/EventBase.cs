// Stands in for Prism.Events.EventBase (Prism is not served here): the base of every aggregated event.
namespace Prism.Events
{
    /// <summary>
    /// Base of the events handed out by an IEventAggregator.
    /// </summary>
    public abstract class EventBase
    {
    }
}
