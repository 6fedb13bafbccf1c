// Stand-in for Microsoft.Expression.Controls.PathListBox and PathPanel (Blend SDK's Microsoft.Expression.Controls.dll).
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Microsoft.Expression.Controls
{
    /// <summary>
    /// A ListBox whose items sit along its first layout path, spread evenly from the path's Start;
    /// changing a layout path (or animating its Start) moves them.
    /// </summary>
    public class PathListBox : ListBox
    {
        public static readonly DependencyProperty LayoutPathsProperty = DependencyProperty.Register(
            "LayoutPaths", typeof(FreezableCollection<LayoutPath>), typeof(PathListBox), new PropertyMetadata(null, OnLayoutPathsChanged));

        internal PathPanel Panel;

        static PathListBox()
        {
            var panel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(PathPanel)));
            panel.Seal();
            ItemsPanelProperty.OverrideMetadata(typeof(PathListBox), new FrameworkPropertyMetadata(panel));
        }

        public PathListBox()
        {
            LayoutPaths = new FreezableCollection<LayoutPath>();
        }

        public FreezableCollection<LayoutPath> LayoutPaths
        {
            get { return (FreezableCollection<LayoutPath>)GetValue(LayoutPathsProperty); }
            set { SetValue(LayoutPathsProperty, value); }
        }

        private static void OnLayoutPathsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var box = (PathListBox)d;
            if (e.OldValue is FreezableCollection<LayoutPath> old)
                old.Changed -= box.OnLayoutPathChanged;
            if (e.NewValue is FreezableCollection<LayoutPath> paths)
                paths.Changed += box.OnLayoutPathChanged;
            box.Panel?.InvalidateArrange();
        }

        private void OnLayoutPathChanged(object sender, EventArgs e)
        {
            Panel?.InvalidateArrange();
        }
    }

    /// <summary>
    /// The items panel of a PathListBox: places item i of n at the fraction Start + i/n of the
    /// first layout path's source outline, centred on that point.
    /// </summary>
    public class PathPanel : Panel
    {
        protected override Size MeasureOverride(Size availableSize)
        {
            var owner = ItemsControl.GetItemsOwner(this) as PathListBox;
            if (owner != null)
                owner.Panel = this;
            foreach (UIElement child in InternalChildren)
                child.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            return new Size();
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            var owner = ItemsControl.GetItemsOwner(this) as PathListBox;
            var path = owner?.LayoutPaths?.Count > 0 ? owner.LayoutPaths[0] : null;
            var source = path?.SourceElement;
            var count = InternalChildren.Count;
            for (var i = 0; i < count; i++)
            {
                var child = InternalChildren[i];
                var point = new Point();
                // The source has to share a visual tree with the panel for its points to be mapped here.
                if (source != null && source.FindCommonVisualAncestor(this) != null)
                {
                    var outline = (source as Shape)?.RenderedGeometry ?? new RectangleGeometry(new Rect(source.RenderSize));
                    var fraction = path.Start + (double)i / count;
                    if (fraction > 1)
                        fraction -= 1;
                    Point tangent;
                    outline.GetFlattenedPathGeometry().GetPointAtFractionLength(fraction, out point, out tangent);
                    point = source.TransformToVisual(this).Transform(point);
                }
                var size = child.DesiredSize;
                child.Arrange(new Rect(new Point(point.X - size.Width / 2, point.Y - size.Height / 2), size));
            }
            return finalSize;
        }
    }
}
