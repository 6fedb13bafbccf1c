/*
 * Reports whether a TextBox's text fits on a single line by setting a flag on the MFModel found in
 * its DataContext. The flag is recomputed after text changes, size changes and loss of focus. Text
 * and size events go through Rx pipelines that are throttled and then posted back to the
 * SynchronizationContext captured in OnAttached. The LostFocus pipeline is built on each Loaded.
 * OnDetaching disposes whichever subscriptions exist.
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
    public class LineCountBehavior : Behavior<TextBox>
    {
        #region LineCountProperty
        /// <summary>
        /// Attached int property registered against this behavior with a default of 0. It is read
        /// and written through GetLineCount and SetLineCount.
        /// </summary>
        public static readonly DependencyProperty LineCountProperty = DependencyProperty.RegisterAttached(
        "LineCount", typeof(int), typeof(LineCountBehavior), new PropertyMetadata(0));

        #endregion
        private IDisposable txtChanged;
        private IDisposable sizeChanged;
        private IDisposable lostChanged;

        protected override void OnAttached()
        {
            base.OnAttached();

            this.AssociatedObject.Loaded += AssociatedObject_Loaded;

            // Throttle emits only after 200 ms pass with no further change, so a burst of typing
            // gives one update. DistinctUntilChanged then drops a result equal to the last one
            // emitted. ObserveOn moves the callback off the timer thread so that LineCount is read
            // on the UI thread.
            txtChanged = Observable.FromEventPattern<System.Windows.Controls.TextChangedEventArgs>(AssociatedObject, "TextChanged")
                .Select(t =>
                {
                    return AssociatedObject.Text;
                })
                .Throttle(TimeSpan.FromMilliseconds(200))
                .DistinctUntilChanged()
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(token =>
                {
                    SetCenter(AssociatedObject.DataContext as MFModel);

                }); ;
            // There is no DistinctUntilChanged here, because a resize can change line wrapping
            // while the text stays the same.
            sizeChanged = Observable.FromEventPattern<SizeChangedEventArgs>(AssociatedObject, "SizeChanged")
             .Select(t =>
             {
                 return AssociatedObject.Text;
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
            {
                // The comparison is case-sensitive, so null or any value other than exactly "Left"
                // updates IsRightCenter.
                if (ParaString == "Left")
                {
                    // Any LineCount other than 1 sets the flag to false. For example, text that
                    // wraps onto 3 lines gives false.
                    model.IsLeftCenter = AssociatedObject.LineCount == 1 ? true : false;
                }
                else
                {
                    model.IsRightCenter = AssociatedObject.LineCount == 1 ? true : false;
                }
            }
        }
        public string ParaString { get; set; }
        /// <summary>
        /// The LostFocus subscription is made on Loaded. If Loaded fires more than once, the
        /// earlier subscription is disposed before it is replaced.
        /// </summary>
        private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            lostChanged?.Dispose();
            // Throttle with a zero delay still emits through a scheduler, so SetCenter runs after
            // the LostFocus event has returned rather than inside it.
            lostChanged = Observable.FromEventPattern<RoutedEventArgs>(AssociatedObject, "LostFocus")
          .Select(t =>
          {
              return AssociatedObject.Text;
          })
          .Throttle(TimeSpan.FromMilliseconds(0))
          .ObserveOn(SynchronizationContext.Current)
          .Subscribe(token =>
          {
              SetCenter(AssociatedObject.DataContext as MFModel);
          });

        }

        /// <summary>
        /// Unhooks Loaded and disposes all three pipelines; a pipeline that was never created is
        /// skipped by the null check.
        /// </summary>
        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.Loaded -= AssociatedObject_Loaded;
            txtChanged?.Dispose();
            sizeChanged?.Dispose();
            lostChanged?.Dispose();
        }

        public static int GetLineCount(DependencyObject obj)
        {
            return (int)obj.GetValue(LineCountProperty);
        }

        public static void SetLineCount(DependencyObject obj, int value)
        {
            obj.SetValue(LineCountProperty, value);
        }

    }
}
