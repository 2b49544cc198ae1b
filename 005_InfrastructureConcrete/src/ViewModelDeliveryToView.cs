using System;
using Prism.Events;

namespace Infrastructure
{
    /// <summary>
    /// The record type a data view model shows, for its view to build the columns.
    /// </summary>
    public class ViewModelDeliveryToView : PubSubEvent<Type>
    {
    }
}
