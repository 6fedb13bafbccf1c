/*
 * Shows progress by animating the width of a template element instead of relying on the base
 * layout. OnApplyTemplate looks up the indicator, track and text parts by name and hooks Loaded.
 * On load, and on every later value change, a new 0.2 second storyboard moves the indicator's
 * width to the track width scaled by the value's fraction of the range. OnValueChanged checks only
 * Track, so value changes before the template is applied are skipped.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;

namespace Client.Controls.Controls
{
    public class LineProgressBar : ProgressBar
    {
        #region Routed Events

        public static readonly RoutedEvent CompletedEvent = EventManager.RegisterRoutedEvent(
    "Completed", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(LineProgressBar));

        public event RoutedEventHandler Completed
        {
            add { AddHandler(CompletedEvent, value); }
            remove { RemoveHandler(CompletedEvent, value); }
        }

        #endregion
        FrameworkElement Indicator;
        FrameworkElement Track;
        FrameworkElement PART_tb;

        /// <summary>
        /// When false at load time, the percent text part is collapsed. It is only read in the
        /// Loaded handler, so changing it afterwards has no effect.
        /// </summary>
        public bool ShowPercent { get; set; }
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.Indicator = this.Template.FindName("PART_Indicator", this) as FrameworkElement;
            this.Track = this.Template.FindName("PART_Track", this) as FrameworkElement;
            this.PART_tb = this.Template.FindName("PART_tb", this) as FrameworkElement;
            this.Loaded += LineProgressBar_Loaded;
        }
        void LineProgressBar_Loaded(object sender, RoutedEventArgs e)
        {
            if (!ShowPercent)
            {
                this.PART_tb.Visibility = Visibility.Collapsed;
            }
            GetBigSB();
        }
        protected override void OnValueChanged(double oldValue, double newValue)
        {
            base.OnValueChanged(oldValue, newValue);
            if (Track != null)
            {
                GetBigSB();
            }
        }
        private void GetBigSB()
        {
            // A range with Maximum at or below Minimum counts as full, which also avoids dividing
            // by zero.
            double percent = this.Maximum <= this.Minimum ? 1.0 : (this.Value - this.Minimum) / (this.Maximum - this.Minimum);

            // A track 300 wide with Value 40 of 0 to 100 gives 300 × 0.4 = 120, reached over 0.2 s.
            double value = this.Track.ActualWidth * percent;
            // A new storyboard is built on each call. Beginning it on the same property replaces
            // the running animation, so the latest value wins.
            Storyboard sb = new Storyboard();
            DoubleAnimationUsingKeyFrames animation = new DoubleAnimationUsingKeyFrames();
            animation.KeyFrames.Add(new EasingDoubleKeyFrame() { Value = value, KeyTime = TimeSpan.FromSeconds(0.2) });

            sb.Children.Add(animation);


            Storyboard.SetTargetProperty(animation, new PropertyPath("(FrameworkElement.Width)"));

            Storyboard.SetTarget(animation, this.Indicator);

            sb.Begin();
        }
    }
}
