// Stand-in for Microsoft.Expression.Shapes.BlockArrow (Blend SDK's Microsoft.Expression.Drawing.dll).
using System;
using System.Windows;
using System.Windows.Media;

namespace Microsoft.Expression.Shapes
{
    /// <summary>
    /// A right-pointing block arrow filling the box, with the Blend defaults: a 90 degree head and
    /// a body half the box's height.
    /// </summary>
    public sealed class BlockArrow : PrimitiveShape
    {
        internal override Geometry CreateGeometry(Rect b)
        {
            var head = Math.Min(b.Width, b.Height / 2);
            double neck = b.Right - head, top = b.Top + b.Height / 4, bottom = b.Bottom - b.Height / 4;
            var figure = new PathFigure { StartPoint = new Point(b.Left, top), IsClosed = true };
            figure.Segments.Add(new PolyLineSegment(new[]
            {
                new Point(neck, top), new Point(neck, b.Top), new Point(b.Right, b.Top + b.Height / 2),
                new Point(neck, b.Bottom), new Point(neck, bottom), new Point(b.Left, bottom)
            }, true));
            return new PathGeometry(new[] { figure });
        }
    }
}
