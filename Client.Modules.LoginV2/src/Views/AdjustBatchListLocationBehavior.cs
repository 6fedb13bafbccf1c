/*
 * Moves a FrameworkElement by writing offsets into a TranslateTransform supplied by the host,
 * picking one of four corners based on where the element sits relative to a supplied Parent.
 * Attaching hooks the element's Loaded event. That handler only stores the placement check in
 * InvokeAction, and the check runs when that delegate is called. The check assigns BatchLocation,
 * whose change callback turns the chosen corner into X and Y offsets from the element's
 * ActualWidth and ActualHeight at that moment. Parent and TranslateTransform must both be set
 * before the check does anything.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Interactivity;

namespace Client.Modules.LoginV2.Views
{
    public class AdjustBatchListLocationBehavior : Behavior<FrameworkElement>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            this.AssociatedObject.Loaded += AssociatedObject_Loaded;
        }

        public BatchLocation BatchLocation
        {
            get { return (BatchLocation)GetValue(BatchLocationProperty); }
            set { SetValue(BatchLocationProperty, value); }
        }

        public static readonly DependencyProperty BatchLocationProperty =
            DependencyProperty.Register("BatchLocation", typeof(BatchLocation), typeof(AdjustBatchListLocationBehavior),
            new PropertyMetadata(BatchLocation.BottomLeft, (s, e) =>
            {
                var beh = s as AdjustBatchListLocationBehavior;
                    // WPF runs this callback only when the value actually changes, so reassigning
                    // the current corner leaves the transform as it was. TranslateTransform must
                    // already be set here, because its X and Y are written without a null check.
                    if (beh != null && beh.AssociatedObject != null && e.NewValue != null)
                {
                    var batchArea = e.NewValue;
                    if (batchArea is BatchLocation)
                    {
                        switch ((BatchLocation)batchArea)
                        {
                            // Offsets come from the element's current size. For a 200 by 300
                            // element, BottomLeft gives X = -100 - 40 = -140 and Y = 150, and
                            // TopRight gives X = 100 - 40 = 60 and Y = -150 + 40 = -110.
                            case BatchLocation.BottomLeft:
                                beh.TranslateTransform.X = -beh.AssociatedObject.ActualWidth / 2 - 40;
                                beh.TranslateTransform.Y = beh.AssociatedObject.ActualHeight / 2;
                                break;
                            case BatchLocation.BottomRight:
                                beh.TranslateTransform.X = beh.AssociatedObject.ActualWidth / 2 - 40;
                                beh.TranslateTransform.Y = beh.AssociatedObject.ActualHeight / 2;
                                break;
                            case BatchLocation.TopLeft:
                                beh.TranslateTransform.X = -beh.AssociatedObject.ActualWidth / 2 - 40;
                                beh.TranslateTransform.Y = -beh.AssociatedObject.ActualHeight / 2 + 40;
                                break;
                            case BatchLocation.TopRight:
                                beh.TranslateTransform.X = beh.AssociatedObject.ActualWidth / 2 - 40;
                                beh.TranslateTransform.Y = -beh.AssociatedObject.ActualHeight / 2 + 40;
                                break;
                            default:
                                break;
                        }
                    }
                }
            }));


        //BatchLocation可以从上下左右4个方向扩展
        //检查要扩展的方向上是否还能有足够的空间显示
        //如果要扩展的方向的相邻方向上空间足够，则可以用相邻的方向扩展
        private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            InvokeAction = new Action(() =>
            {
                if (this.Parent == null || this.TranslateTransform == null)
                {
                    return;
                }
                // This is the element's top-left corner in Parent's coordinates. Its bottom edge
                // is then compared with the height of SystemParameters.WorkArea, the primary
                // screen's work area.
                var position = AssociatedObject.TranslatePoint(new Point(), Parent);
                var workAreaHeight = SystemParameters.WorkArea.Height;
                var workAreaWidth = SystemParameters.WorkArea.Width;

                // The combined case must be tested before the two single cases. For example, at X
                // = -10 and Y = 600 with ActualHeight 300 and a work area 860 high, the bottom
                // edge is 900, which overflows, and X is negative, so TopRight is chosen; with X =
                // 20 instead, TopLeft is chosen.
                if (position.X < 0 && (position.Y + AssociatedObject.ActualHeight) > workAreaHeight)
                {
                    this.BatchLocation = Views.BatchLocation.TopRight;
                }
                else if ((position.Y + AssociatedObject.ActualHeight) > workAreaHeight)
                {
                    this.BatchLocation = Views.BatchLocation.TopLeft;
                }
                else if (position.X < 0)
                {
                    this.BatchLocation = Views.BatchLocation.BottomRight;
                }
                else
                {
                    this.BatchLocation = Views.BatchLocation.BottomLeft;
                }
            });
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            // This removes the Loaded subscription added in OnAttached, so later loads of the
            // element no longer replace InvokeAction on this behavior.
            this.AssociatedObject.Loaded -= AssociatedObject_Loaded;
        }

        /// <summary>
        /// Holds the placement check once the element has loaded. It is null before that, and each
        /// Loaded event replaces it with a new delegate.
        /// </summary>
        public Action InvokeAction { get; set; }

        /// <summary>
        /// The transform that receives the offsets. It has to be the one actually applied to the
        /// element for the move to become visible.
        /// </summary>
        public TranslateTransform TranslateTransform
        {
            get { return (TranslateTransform)GetValue(TranslateTransformProperty); }
            set { SetValue(TranslateTransformProperty, value); }
        }

        public static readonly DependencyProperty TranslateTransformProperty =
            DependencyProperty.Register("TranslateTransform", typeof(TranslateTransform), typeof(AdjustBatchListLocationBehavior));


        /// <summary>
        /// The element whose coordinate space the position is measured in. Without it, the check
        /// returns without changing BatchLocation.
        /// </summary>
        public FrameworkElement Parent
        {
            get { return (FrameworkElement)GetValue(ParentProperty); }
            set { SetValue(ParentProperty, value); }
        }

        public static readonly DependencyProperty ParentProperty =
            DependencyProperty.Register("Parent", typeof(FrameworkElement), typeof(AdjustBatchListLocationBehavior));
    }
}
