using Prism.Events;

namespace Client.Common.Base
{
    /// <summary>
    /// The aggregator the client's messages go through; the bootstrapper puts the container's in.
    /// </summary>
    public static class EventAggregatorHelper
    {
        public static IEventAggregator EventAggregator { get; set; } = new EventAggregator();
    }
}
