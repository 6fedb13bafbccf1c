/*
 * Draws a percentage as an arc. Setting Percent or PercentType runs GetBigSB, which turns the
 * value into an angle, writes a whole-number label into tb, and animates the Arc element's
 * EndAngle to that angle over 0.2 s. PercentType decides whether Percent is read on a 0–100 scale
 * or a 0–1 scale. StrokeColor, FontColor and ShowPercent are only stored here, and this code reads
 * none of them.
 */
using Prism.Commands;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Client.Modules.Components.Views
{
    /// <summary>
    /// ArcPercent.xaml 的交互逻辑
    /// </summary>
    public partial class ArcPercent : UserControl
    {
        public ArcPercent()
        {
            InitializeComponent();
        }
        public enum PercentValueType
        {
            /// <summary>
            /// Percent is read as 0–100; for example, 25 means a quarter of the circle.
            /// </summary>
            Type100,
            /// <summary>
            /// Percent is read as 0–1; for example, 0.25 means a quarter of the circle.
            /// </summary>
            Type01Double
        }
        public static readonly DependencyProperty StrokeColorProperty = DependencyProperty.Register("StrokeColor", typeof(SolidColorBrush), typeof(ArcPercent), new PropertyMetadata(Brushes.Red));
        public static readonly DependencyProperty FontColorProperty = DependencyProperty.Register("FontColor", typeof(SolidColorBrush), typeof(ArcPercent), new PropertyMetadata(Brushes.Red));
        /// <summary>
        /// Changing the scale redraws the arc, because the same Percent gives a different angle
        /// under each scale.
        /// </summary>
        public static readonly DependencyProperty PercentTypeProperty = DependencyProperty.Register("PercentType", typeof(PercentValueType), typeof(ArcPercent), new PropertyMetadata(PercentValueType.Type100,
            (s, e) =>
            {
                var arc = s as ArcPercent;
                if (arc != null)
                    arc.GetBigSB();
            }));
        public static readonly DependencyProperty ShowPercentProperty = DependencyProperty.Register("ShowPercent", typeof(bool), typeof(ArcPercent), new PropertyMetadata(true));
        /// <summary>
        /// The default is 0. WPF runs this callback only when the value actually changes, so
        /// setting the same Percent again does not restart the animation.
        /// </summary>
        public static readonly DependencyProperty PercentProperty = DependencyProperty.Register("Percent", typeof(double), typeof(ArcPercent), new PropertyMetadata(0d, (s, e) =>
        {
            var arc = s as ArcPercent;
            if (arc != null)
                if (e.NewValue is double)
                {
                    arc.GetBigSB();
                }
        }));
        /// <summary>
        /// 弧线的画刷
        /// </summary>
        public SolidColorBrush StrokeColor
        {
            get { return (SolidColorBrush)GetValue(StrokeColorProperty); }
            set { SetValue(StrokeColorProperty, value); }
        }
        /// <summary>
        /// 字体颜色
        /// </summary>
        public SolidColorBrush FontColor
        {
            get { return (SolidColorBrush)GetValue(FontColorProperty); }
            set { SetValue(FontColorProperty, value); }
        }
        /// <summary>
        /// 百分比类型
        /// </summary>
        public PercentValueType PercentType
        {
            get { return (PercentValueType)GetValue(PercentTypeProperty); }
            set { SetValue(PercentTypeProperty, value); }
        }
        /// <summary>
        /// 是否显示 百分比
        /// </summary>
        public bool ShowPercent
        {
            get { return (bool)GetValue(ShowPercentProperty); }
            set { SetValue(ShowPercentProperty, value); }
        }
        /// <summary>
        /// 百分比
        /// </summary>
        public double Percent
        {
            get { return (double)GetValue(PercentProperty); }
            set { SetValue(PercentProperty, value); }
        }

        private void GetBigSB()
        {
            // Each percent is 3.6 degrees, so Percent 25 gives 90.
            var angle = Percent * (360d / 100d);

            if (PercentType == PercentValueType.Type01Double)
            {
                // On the 0–1 scale the angle is a hundred times too small, so 0.25 gives 0.9 and
                // then 90.
                angle = angle * 100;//如果是0.01 格式
            }
            // Dividing by 3.6 gives back the percent on the 0–100 scale whichever type was used,
            // and "F0" rounds it, so 33.4 shows as "33%". Nothing clamps the value: 150 gives 540
            // degrees and "150%".
            tb.Text = (angle / (360d / 100d)).ToString("F0") + "%";

            var storyBoard = new Storyboard();
            var anim = new DoubleAnimationUsingKeyFrames();
            // A single keyframe with no starting value animates from whatever EndAngle currently
            // is, so each change eases on from the arc's present position.
            anim.KeyFrames.Add(new EasingDoubleKeyFrame()
            {
                Value = angle,
                KeyTime = TimeSpan.FromSeconds(0.2)
            });
            storyBoard.Children.Add(anim);
            // The Arc's own EndAngle, by name: a path built in code has no xmlns prefixes.
            Storyboard.SetTargetProperty(anim, new PropertyPath("EndAngle"));
            // The target is set as an object rather than a name, so no name scope is needed to
            // resolve it.
            Storyboard.SetTarget(anim, Arc);
            storyBoard.Begin();
        }
    }
}
