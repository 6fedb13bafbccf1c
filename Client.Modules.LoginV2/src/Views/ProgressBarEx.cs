/*
 * ProgressBar that animates its template's indicator width toward the current value over half a
 * second instead of jumping. OnApplyTemplate captures the named parts, and each value change
 * starts a new storyboard sized from the track.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Client.Modules.LoginV2.Views
{
    public class ProgressBarEx : ProgressBar
    {
        private FrameworkElement Indicator;
        private FrameworkElement Track;
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Both parts are looked up by name after the template is applied. Until then Track
            // stays null and value changes start no animation.
            Indicator = this.Template.FindName("PART_Indicator", this) as FrameworkElement;
            Track = this.Template.FindName("PART_Track", this) as FrameworkElement;
        }
        protected override void OnValueChanged(double oldValue, double newValue)
        {
            if (Track != null)
            {
                GetBigSB();
            }
        }
        private void GetBigSB()
        {
            // Value is read as a percentage of 100: a Value of 40 on a 300-wide track targets an
            // indicator width of 120.
            var rate = this.Value / 100;
            var width = Track.ActualWidth * rate;
            Storyboard story = new Storyboard();
            DoubleAnimationUsingKeyFrames db = new DoubleAnimationUsingKeyFrames();
            // A single key frame at 0.5 s animates from the indicator's current width to the
            // target, so a new change mid-animation continues from wherever the width is.
            db.KeyFrames.Add(new EasingDoubleKeyFrame()
            {
                Value = width,
                KeyTime = TimeSpan.FromSeconds(0.5)
            });
            story.Children.Add(db);
            Storyboard.SetTargetProperty(db, new PropertyPath("(FrameworkElement.Width)"));
            Storyboard.SetTarget(db, Indicator);
            story.Begin();
        }
    }
}
