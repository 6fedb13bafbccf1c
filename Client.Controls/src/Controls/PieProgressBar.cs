/*
 * Shows progress as a pie by animating the StartAngle of the template part PART_Arc over 0.2
 * seconds. The arc and indicator are looked up when the template is applied, and that step also
 * starts the first animation. Later value changes start a new animation once the arc has been
 * found.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using Microsoft.Expression.Shapes;

namespace Client.Controls.Controls
{
    public class PieProgressBar : ProgressBar
    {
        #region Routed Events

        public static readonly RoutedEvent CompletedEvent = EventManager.RegisterRoutedEvent(
    "Completed", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(PieProgressBar));

        public event RoutedEventHandler Completed
        {
            add { AddHandler(CompletedEvent, value); }
            remove { RemoveHandler(CompletedEvent, value); }
        }

        #endregion
        FrameworkElement Indicator;
        Arc Arc;
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.Indicator = this.Template.FindName("PART_Indicator", this) as FrameworkElement;
            this.Arc = this.Template.FindName("PART_Arc", this) as Arc;
            GetBigSB();
        }
        void PieProgressBar_Loaded(object sender, RoutedEventArgs e)
        {
            GetBigSB();
        }
        protected override void OnValueChanged(double oldValue, double newValue)
        {
            base.OnValueChanged(oldValue, newValue);
            if (Arc != null)
            {
                GetBigSB();
            }
        }
        private void GetBigSB()
        {
            // Value is read as a percentage from 0 to 100, whatever Minimum and Maximum are: Value
            // 25 gives 25 × 3.6 = 90 degrees, and Value 100 gives a full 360.
            var endAngle = this.Value * 3.6;

          
            Storyboard sb = new Storyboard();
            DoubleAnimationUsingKeyFrames animation = new DoubleAnimationUsingKeyFrames();
            animation.KeyFrames.Add(new EasingDoubleKeyFrame() { Value = endAngle, KeyTime = TimeSpan.FromSeconds(0.2) });
            sb.Children.Add(animation);


            Storyboard.SetTargetProperty(animation, new PropertyPath("(ed:Arc.StartAngle)"));
            Storyboard.SetTarget(animation, this.Arc);

            // Each change begins a new storyboard on the same property, which replaces the running
            // one, so the arc heads for the latest angle.
            sb.Begin();
        }
    }
}
