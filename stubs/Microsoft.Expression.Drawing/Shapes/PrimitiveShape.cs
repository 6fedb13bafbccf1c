// Stand-in for Microsoft.Expression.Shapes.PrimitiveShape (Blend SDK's Microsoft.Expression.Drawing.dll).
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Microsoft.Expression.Shapes
{
    /// <summary>
    /// A shape that takes the size layout gives it and draws its geometry inside that box, less
    /// half the stroke on each side.
    /// </summary>
    public abstract class PrimitiveShape : Shape
    {
        private Size _size;

        internal PrimitiveShape()
        {
        }

        protected override Size MeasureOverride(Size constraint)
        {
            return new Size(StrokeThickness, StrokeThickness);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // Kept for DefiningGeometry, which the base arrange and render read.
            _size = finalSize;
            return base.ArrangeOverride(finalSize);
        }

        protected override Geometry DefiningGeometry
        {
            get
            {
                var inset = StrokeThickness / 2;
                var bounds = new Rect(inset, inset, System.Math.Max(0, _size.Width - StrokeThickness), System.Math.Max(0, _size.Height - StrokeThickness));
                return CreateGeometry(bounds);
            }
        }

        internal abstract Geometry CreateGeometry(Rect bounds);

        internal static Point PointOnEllipse(Point center, double radiusX, double radiusY, double degrees)
        {
            // 0 degrees is the top, angles grow clockwise.
            var radians = degrees * System.Math.PI / 180;
            return new Point(center.X + radiusX * System.Math.Sin(radians), center.Y - radiusY * System.Math.Cos(radians));
        }

        internal static FrameworkPropertyMetadata GeometryMetadata(object defaultValue)
        {
            return new FrameworkPropertyMetadata(defaultValue, FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender);
        }
    }
}
