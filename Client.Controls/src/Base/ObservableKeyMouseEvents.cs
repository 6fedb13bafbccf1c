using System;
using System.Reactive.Linq;

namespace Client.Controls.Base
{
    /// <summary>
    /// The key and mouse input streams of one element, which LockAppHelper watches for activity.
    /// </summary>
    public class ObservableKeyMouseEvents
    {
        public IObservable<EventArgs> PreviewMouseMove { get; set; }
        public IObservable<EventArgs> PreviewMouseDown { get; set; }
        public IObservable<EventArgs> PreviewMouseUp { get; set; }
        public IObservable<EventArgs> PreviewKeyDown { get; set; }
        public IObservable<EventArgs> PreviewKeyUp { get; set; }

        /// <summary>
        /// All the streams as one.
        /// </summary>
        public IObservable<EventArgs> MergeToObservable()
        {
            return Observable.Merge(PreviewMouseMove, PreviewMouseDown, PreviewMouseUp, PreviewKeyDown, PreviewKeyUp);
        }
    }
}
