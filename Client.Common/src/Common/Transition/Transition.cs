using System;
using System.Windows;

namespace Client.Common.Transition
{
    /// <summary>
    /// How a TransitionPresenter brings in new content: it slides in along x from Offset (pixels)
    /// to its place, over Duration.
    /// </summary>
    public class Transition
    {
        public double Offset { get; set; }

        public Duration Duration { get; set; } = new Duration(TimeSpan.FromSeconds(0.3));
    }
}
