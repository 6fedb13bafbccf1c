/*
 * Registers an attached dependency property that holds one stream of input event args per
 * DependencyObject, with a static getter and setter; LockAppHelper stores each monitored element's
 * stream here and reads it back to merge them.
 */
using Lib.Log;
using System;
using System.Windows;

namespace Client.Controls.Base
{
    public class AttchedObservable
    {
        public static readonly DependencyProperty
            ObservableEventsProperty = DependencyProperty.RegisterAttached(
            "ObservableEvents", typeof(IObservable<EventArgs>),typeof(AttchedObservable),
            new PropertyMetadata());

        public static IObservable<EventArgs> GetObservableEvents(DependencyObject obj)
        {
            return (IObservable<EventArgs>)(obj.GetValue(ObservableEventsProperty));
        }

        public static void SetObservableEvents(DependencyObject obj, IObservable<EventArgs> value )
        {
            obj.SetValue(ObservableEventsProperty, value);
        }
    }
}
