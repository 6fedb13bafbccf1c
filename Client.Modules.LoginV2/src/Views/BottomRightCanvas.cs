using Client.Common;
using Client.Common.Base;
using Client.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Runtime.CompilerServices;

namespace Client.Modules.LoginV2.Views
{
    /// <summary>
    /// BottomRightCanvas.xaml 的交互逻辑
    /// </summary>
    public partial class BottomRightCanvas : Canvas
    {
        public BottomRightCanvas()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Reuses the lowest freed slot first; with none free it appends after the slots in use,
        /// e.g. slots 0 and 1 in use give slot 2.
        /// </summary>
        public void AddToCanvas(string _fileName)
        {
            if (RemoveIndexs.Any() == true)
            {
                this.MinIndex = RemoveIndexs.Min();
            }
            else
            {
                this.MinIndex = CurrentIndexs.Count;
            }

            var element = new BottomView() { Display = _fileName, Index = this.MinIndex };
            // The slot is taken at once, so a notice added before this one has loaded gets the
            // next slot.
            var removeItems = RemoveIndexs.Where(x => x == element.Index);
            removeItems.ToList().ForEach(x => RemoveIndexs.Remove(x));


            if (CurrentIndexs.Contains(element.Index) == false)
            {
                CurrentIndexs.Add(element.Index);
            }

            element.Loaded += (sender, e) =>
            {
                // Slots stack upward from the bottom using the notice's own height: slot 2 with a
                // 60-high notice sits 120 above the bottom.
                var height = element.Index * element.ActualHeight;
                Canvas.SetBottom(element, height);

                // Slides in from the right edge by animating Canvas.Right from minus the width to
                // 0.
                var storyInLeft = new DoubleAnimation(-element.ActualWidth, 0, new Duration(TimeSpan.FromSeconds(0.5)));
                storyInLeft.SetValue(Storyboard.TargetProperty, element);

                var sb = new Storyboard();
                Storyboard.SetTarget(storyInLeft, element);
                Storyboard.SetTargetProperty(storyInLeft, new PropertyPath("(Canvas.Right)"));
                sb.Children.Add(storyInLeft);

                var storyOutLeft = new DoubleAnimation(0, -element.ActualWidth, new Duration(TimeSpan.FromSeconds(0.5)));
                storyOutLeft.SetValue(Storyboard.TargetProperty, element);
                var endsb = new Storyboard();
                Storyboard.SetTarget(storyOutLeft, element);
                Storyboard.SetTargetProperty(storyOutLeft, new PropertyPath("(Canvas.Right)"));
                endsb.Children.Add(storyOutLeft);

                EventHandler startCompleted = null;
                // After the slide-in, waits DelayRemoveSeconds and then slides out unless the
                // pointer is over the notice. The handler detaches itself so it runs only once.
                startCompleted = async (sender, e) =>
                {
                    await Task.Delay(this.DelayRemoveSeconds * 1000);
                    sb.Completed -= startCompleted;
                    if (element.IsOver == false)
                        endsb.Begin(element);
                    else
                        // Held by the pointer: stored where BottomView's IsOver callback finds it
                        // to start the slide-out when the pointer leaves.
                        element.Resources["EndSB"] = endsb;
                };
                sb.Completed += startCompleted;
                // The slot is freed only after the slide-out ends, so a new notice never takes the
                // place of one still on screen; the notice then leaves the canvas.
                endsb.Completed += (sender, e) =>
                {
                    RemoveIndexs.Add(element.Index);
                    CurrentIndexs.Remove(element.Index);
                    canvas.Children.Remove(element);
                };
                sb.Begin(element);


            };

            canvas.Children.Add(element);

        }
        int MinIndex;
        /// <summary>
        /// 当前设置的索引 不用
        /// </summary>
        List<int> CurrentIndexs = new List<int>();
        /// <summary>
        /// 当前索引位置待移除
        /// </summary>
        List<int> RemoveIndexs = new List<int>();

        /// <summary>
        /// Seconds a notice stays after sliding in; defaults to 5.
        /// </summary>
        public int DelayRemoveSeconds
        {
            get { return (int)GetValue(DelayRemoveSecondsProperty); }
            set { SetValue(DelayRemoveSecondsProperty, value); }
        }
        /// <summary>
        /// Using a DependencyProperty as the backing store for DelayRemoveSeconds.  This enables animation, styling, binding, etc...
        /// </summary>
        public static readonly DependencyProperty DelayRemoveSecondsProperty =
            DependencyProperty.Register("DelayRemoveSeconds", typeof(int), typeof(BottomRightCanvas), new PropertyMetadata(5));

    }
}
