// Stand-in for Microsoft.Expression.Shapes.RegularPolygon (Blend SDK's Microsoft.Expression.Drawing.dll).
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Microsoft.Expression.Shapes
{
    /// <summary>
    /// A regular polygon inscribed in the box's ellipse, one corner at the top, with the Blend
    /// default of six corners.
    /// </summary>
    public sealed class RegularPolygon : PrimitiveShape
    {
        private const int PointCount = 6;

        internal override Geometry CreateGeometry(Rect b)
        {
            var center = new Point(b.X + b.Width / 2, b.Y + b.Height / 2);
            var points = Enumerable.Range(0, PointCount).Select(i => PointOnEllipse(center, b.Width / 2, b.Height / 2, i * 360d / PointCount)).ToList();
            var figure = new PathFigure { StartPoint = points[0], IsClosed = true };
            figure.Segments.Add(new PolyLineSegment(points.Skip(1), true));
            return new PathGeometry(new[] { figure });
        }
    }
}
