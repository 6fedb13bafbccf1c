/*
 * Shows progress by moving an item along a path and then animating a fill element's height. After
 * the template is applied, each value change builds a main storyboard that moves the path list's
 * layout start to the value's fraction; from 70 upward it also scales the path list down. Only
 * when that storyboard completes does a second one animate the fill's height. The Completed routed
 * event bubbles up when a run ending at Value 100 finishes. BuildDouleKeyFrames and BuildKeyFrame
 * assemble the targeted keyframe animations that both storyboards use.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;

namespace Client.Controls.Controls
{
    public class RocketProgressBar : ProgressBar
    {
        #region Routed Events

        public static readonly RoutedEvent CompletedEvent = EventManager.RegisterRoutedEvent(
    "Completed", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(RocketProgressBar));

        public event RoutedEventHandler Completed
        {
            add { AddHandler(CompletedEvent, value); }
            remove { RemoveHandler(CompletedEvent, value); }
        }

        #endregion
        FrameworkElement Indicator;
        FrameworkElement Track;
        FrameworkElement PathListBox;
        FrameworkElement FillBack;
        /// <summary>
        /// Parts are found by name. OnValueChanged checks only Track before animating the path list
        /// and fill parts.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.Indicator = this.Template.FindName("PART_Indicator", this) as FrameworkElement;
            this.Track = this.Template.FindName("PART_Track", this) as FrameworkElement;
            PathListBox = this.Template.FindName("pathListBox", this) as FrameworkElement;
            FillBack = this.Template.FindName("fillBack", this) as FrameworkElement;
            this.Loaded += RocketProgressBar_Loaded;
        }
        void RocketProgressBar_Loaded(object sender, RoutedEventArgs e)
        {
        }
        protected override void OnValueChanged(double oldValue, double newValue)
        {
            base.OnValueChanged(oldValue, newValue);
            if (Track != null)
            {
                GetRocketSB();
            }
        }

        private void GetBigSB()
        {
            double percent = this.Value / 100;

            double value = this.Track.ActualWidth * percent;
            Storyboard sb = new Storyboard();
            DoubleAnimationUsingKeyFrames animation = new DoubleAnimationUsingKeyFrames();
            animation.KeyFrames.Add(new EasingDoubleKeyFrame() { Value = value, KeyTime = TimeSpan.FromSeconds(0.2) });

            sb.Children.Add(animation);


            Storyboard.SetTargetProperty(animation, new PropertyPath("(FrameworkElement.Width)"));
   
            Storyboard.SetTarget(animation, this.Indicator);

            sb.Begin();
        }
        private void GetRocketSB()
        {
            // Value is treated as a percentage from 0 to 100, ignoring Minimum and Maximum. Value
            // 50 gives 0.5, which becomes a fill height of 0.5 × 200 = 100 and a path start of
            // 0.5.
            double percent = this.Value / 100;

            #region Storyboard StoryboardFillBack

            Storyboard StoryboardFillBack = new Storyboard();
            BuildDouleKeyFrames(StoryboardFillBack, FillBack, new PropertyPath("(FrameworkElement.Height)"), BuildKeyFrame(percent * 200, 0.5));

            #endregion
            #region Storyboard Storyboard

            Storyboard Storyboard = new Storyboard();
            BuildDouleKeyFrames(Storyboard, PathListBox, new PropertyPath("(ec:PathListBox.LayoutPaths)[0].(ec:LayoutPath.Start)"), BuildKeyFrame(percent, 0.5));

            // From 70 upward the path list scales to (1 − percent) × 3 on both axes: Value 70
            // gives 0.9, 80 gives 0.6 and 100 gives 0.
            if (this.Value >= 70)
            {
                BuildDouleKeyFrames(Storyboard, PathListBox, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[0].(ScaleTransform.ScaleY)"), BuildKeyFrame((1 - percent) * 3, 0.5));

                BuildDouleKeyFrames(Storyboard, PathListBox, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[0].(ScaleTransform.ScaleX)"), BuildKeyFrame((1 - percent) * 3, 0.5));
            }
            // The fill animation is chained here so it starts only after the main storyboard
            // reaches its end. The lambda captures this call's fill storyboard and percent, so
            // each run keeps its own values.
            Storyboard.Completed += new EventHandler((sender, e) =>
            {
                if (StoryboardFillBack != null)
                    StoryboardFillBack.Begin();
                // This is an exact comparison: only Value 100 gives percent 1, so the event is
                // raised when a run that ends at 100 finishes.
                if (percent == 1)
                {
                    if (CompletedEvent != null)
                    {
                        RaiseEvent(new RoutedEventArgs(CompletedEvent, this));
                    }

                }
            });

            
            Storyboard.Begin();
            #endregion
        }
        

        private void BuildKeyFrames(double percent, Storyboard Storyboard)
        {
            DoubleAnimationUsingKeyFrames animation = new DoubleAnimationUsingKeyFrames();

            animation.KeyFrames.Add(new EasingDoubleKeyFrame() { Value = percent, KeyTime = TimeSpan.FromSeconds(0.5) });

            Storyboard.Children.Add(animation);


            Storyboard.SetTargetProperty(animation, new PropertyPath("(ec:PathListBox.LayoutPaths)[0].(ec:LayoutPath.Start)"));
           Storyboard.SetTarget(animation, PathListBox);
        }

        /// <summary>
        /// Puts the given frames into one new keyframe animation, points it at the target and
        /// property path, and adds it to the storyboard; the animation is also returned.
        /// </summary>
        private DoubleAnimationUsingKeyFrames BuildDouleKeyFrames(Storyboard Storyboard, FrameworkElement target, PropertyPath propertyPath, params EasingDoubleKeyFrame[] frames)
        {
            DoubleAnimationUsingKeyFrames DoubleAnimationUsingKeyFrames = new DoubleAnimationUsingKeyFrames();
            frames.ToList().ForEach(frame => { DoubleAnimationUsingKeyFrames.KeyFrames.Add(frame); });

            Storyboard.SetTargetProperty(DoubleAnimationUsingKeyFrames, propertyPath);
            Storyboard.SetTarget(DoubleAnimationUsingKeyFrames, target);

            Storyboard.Children.Add(DoubleAnimationUsingKeyFrames);

            return DoubleAnimationUsingKeyFrames;
        }
        /// <summary>
        /// Key times are offsets from the start of the storyboard, so 0.5 means the value is
        /// reached half a second in. Every caller here passes 0.5 rather than the 0.3 default.
        /// </summary>
        private EasingDoubleKeyFrame BuildKeyFrame(double value, double time = 0.3)
        {
            return new EasingDoubleKeyFrame() { Value = value, KeyTime = TimeSpan.FromSeconds(time) };
        }
    }
}
