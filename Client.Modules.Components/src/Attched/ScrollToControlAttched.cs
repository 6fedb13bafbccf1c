/*
 * Scrolls a ScrollViewer vertically so that a chosen element comes into view. The caller attaches
 * TargetControl to the viewer and then sets IsToLocation to true. The change callback then walks
 * visual parents through GetAncestors and FindParent to confirm the target sits in that viewer,
 * and scrolls to it. TargetControl must be set first, or the callback throws. The callback runs
 * only when the value changes, so the flag must return to false before it can scroll again.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Client.Modules.Components.Attched
{
    public class ScrollToControlAttched : DependencyObject
    {
        public static readonly DependencyProperty TargetControlProperty = DependencyProperty.RegisterAttached("TargetControl", typeof(FrameworkElement), typeof(ScrollToControlAttched), new PropertyMetadata(null));
        public static readonly DependencyProperty IsToLocationProperty = DependencyProperty.RegisterAttached("IsToLocation", typeof(bool), typeof(ScrollToControlAttched), new PropertyMetadata(false,(S,E)=> {
            // The callback ignores any owner that is not a ScrollViewer and any value that is not
            // a bool.
            if(S is ScrollViewer scrollView && E.NewValue is bool isLocation)
            {
                if (isLocation)
                {
                    // get the target control from property
                    var targetControl = scrollView.GetValue(TargetControlProperty) as FrameworkElement;
                    // The pattern match has already made scrollView non-null, so in practice this
                    // throws when TargetControl is unset or is not a FrameworkElement.
                    if (targetControl == null || scrollView == null)
                    {
                        throw new System.ArgumentNullException(string.Format("{0} or {1} cannot be null", scrollView, targetControl));
                    }

                    //check if the target control is in the scroll view
                    var parentScrollViewer = FindParent<ScrollViewer>(targetControl);
                    // FindParent starts at the target and returns its nearest ScrollViewer. A
                    // target inside an inner ScrollViewer therefore fails this check, even when
                    // that inner viewer sits within scrollView.
                    if (parentScrollViewer == null || parentScrollViewer != scrollView)
                    {
                        throw new System.Exception("The TargetControl is not in the target ScrollViewer");
                    }

                    var currentVerticalOffset = scrollView.VerticalOffset;
                    //get the coordinate of the TargetControl
                    var currentRelativeLocation = new Point(0, currentVerticalOffset);
                    // The point (0, current offset) is mapped from the target's coordinates into
                    // the viewer's. This gives the target's top relative to the viewport plus the
                    // current offset, which is its position in the content. For example, with an
                    // offset of 200 and the target 50 px below the viewport top, Y is 250, and
                    // scrolling there puts the target at the top.
                    var absoluteLocation = targetControl.TransformToVisual(scrollView)
                     .Transform(currentRelativeLocation);
                    //scroll to that location
                    scrollView.ScrollToVerticalOffset(absoluteLocation.Y);
                }
            }
        }));

        public static T FindParent<T>(DependencyObject obj) where T : DependencyObject
            => GetAncestors(obj)
                .OfType<T>()
                .FirstOrDefault();
        /// <summary>
        /// Yields the element itself first and then each visual parent up to the root.
        /// VisualTreeHelper.GetParent accepts only Visual or Visual3D elements.
        /// </summary>
        public static IEnumerable<DependencyObject> GetAncestors(DependencyObject element)
        {
            do
            {
                yield return element;
                element = VisualTreeHelper.GetParent(element);
            }
            while (element != null);
        }

        public static FrameworkElement GetTargetControl(DependencyObject obj)
        {
            return (FrameworkElement)obj.GetValue(TargetControlProperty);
        }

        public static void SetTargetControl(DependencyObject obj, FrameworkElement value)
        {
            obj.SetValue(TargetControlProperty, value);
        }

        public static bool GetIsToLocation(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsToLocationProperty);
        }

        public static void SetIsToLocation(DependencyObject obj, bool value)
        {
            obj.SetValue(IsToLocationProperty, value);
        }
    }
}
