/*
 * Sets IsRightCenter on the MFModel in a RichTextBox's DataContext, based on the box's rendered
 * height. Size changes are throttled by 200 ms and posted back to the SynchronizationContext
 * captured in OnAttached before the height is read. The Loaded handler is empty, and ParaString is
 * not consulted. OnDetaching unhooks Loaded and disposes whichever subscriptions exist.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using System;
using System.Reactive.Linq;
using Client.Service.LocalService;
using System.Reactive.Subjects;
using System.Threading;

namespace Client.Controls.Behaviors
{
    public class RichLineCountBehavior : Behavior<RichTextBox>
    {

        private IDisposable txtChanged;
        private IDisposable sizeChanged;
        private IDisposable lostChanged;

        protected override void OnAttached()
        {
            base.OnAttached();

            this.AssociatedObject.Loaded += AssociatedObject_Loaded;

            sizeChanged = Observable.FromEventPattern<SizeChangedEventArgs>(AssociatedObject, "SizeChanged")
             .Select(t =>
             {
                 return AssociatedObject;
             })
             .Throttle(TimeSpan.FromMilliseconds(200))
             .ObserveOn(SynchronizationContext.Current)
             .Subscribe(token =>
             {
                 SetCenter(AssociatedObject.DataContext as MFModel);

             }); ;
        }
        private void SetCenter(MFModel model)
        {
            if (model != null)
                model.IsRightCenter =  AssociatedObject.ActualHeight > 54 ? false : true;
        }
        public string ParaString { get; set; }
        private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {

        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.Loaded -= AssociatedObject_Loaded;
            txtChanged?.Dispose();
            sizeChanged?.Dispose();
            lostChanged?.Dispose();
        }

    }
}
