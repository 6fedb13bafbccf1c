// Stand-in for Microsoft.Expression.Shapes.Arc (Blend SDK's Microsoft.Expression.Drawing.dll).
using System;
using System.Windows;
using System.Windows.Media;
using Microsoft.Expression.Media;

namespace Microsoft.Expression.Shapes
{
    /// <summary>
    /// The part of the ellipse filling the box from StartAngle to EndAngle (degrees, 0 at the top,
    /// clockwise), as a band ArcThickness wide; a zero thickness gives a bare arc line, a thickness
    /// reaching the centre a pie slice.
    /// </summary>
    public sealed class Arc : PrimitiveShape
    {
        public static readonly DependencyProperty StartAngleProperty = DependencyProperty.Register(
            "StartAngle", typeof(double), typeof(Arc), GeometryMetadata(0d));
        public static readonly DependencyProperty EndAngleProperty = DependencyProperty.Register(
            "EndAngle", typeof(double), typeof(Arc), GeometryMetadata(90d));
        public static readonly DependencyProperty ArcThicknessProperty = DependencyProperty.Register(
            "ArcThickness", typeof(double), typeof(Arc), GeometryMetadata(0d));
        public static readonly DependencyProperty ArcThicknessUnitProperty = DependencyProperty.Register(
            "ArcThicknessUnit", typeof(UnitType), typeof(Arc), GeometryMetadata(UnitType.Pixel));

        public double StartAngle
        {
            get { return (double)GetValue(StartAngleProperty); }
            set { SetValue(StartAngleProperty, value); }
        }

        public double EndAngle
        {
            get { return (double)GetValue(EndAngleProperty); }
            set { SetValue(EndAngleProperty, value); }
        }

        public double ArcThickness
        {
            get { return (double)GetValue(ArcThicknessProperty); }
            set { SetValue(ArcThicknessProperty, value); }
        }

        public UnitType ArcThicknessUnit
        {
            get { return (UnitType)GetValue(ArcThicknessUnitProperty); }
            set { SetValue(ArcThicknessUnitProperty, value); }
        }

        internal override Geometry CreateGeometry(Rect bounds)
        {
            var center = new Point(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2);
            double rx = bounds.Width / 2, ry = bounds.Height / 2;
            var thickness = ArcThicknessUnit == UnitType.Percent ? ArcThickness * Math.Min(rx, ry) : ArcThickness;
            double irx = Math.Max(0, rx - thickness), iry = Math.Max(0, ry - thickness);
            var sweep = EndAngle - StartAngle;
            if (Math.Abs(sweep) >= 360)
            {
                var ring = new GeometryGroup { FillRule = FillRule.EvenOdd };
                ring.Children.Add(new EllipseGeometry(center, rx, ry));
                if (thickness > 0 && irx > 0 && iry > 0)
                    ring.Children.Add(new EllipseGeometry(center, irx, iry));
                return ring;
            }
            var large = Math.Abs(sweep) > 180;
            var direction = sweep >= 0 ? SweepDirection.Clockwise : SweepDirection.Counterclockwise;
            var back = sweep >= 0 ? SweepDirection.Counterclockwise : SweepDirection.Clockwise;
            var figure = new PathFigure { StartPoint = PointOnEllipse(center, rx, ry, StartAngle), IsFilled = thickness > 0, IsClosed = thickness > 0 };
            figure.Segments.Add(new ArcSegment(PointOnEllipse(center, rx, ry, EndAngle), new Size(rx, ry), 0, large, direction, true));
            if (thickness > 0)
            {
                figure.Segments.Add(new LineSegment(PointOnEllipse(center, irx, iry, EndAngle), true));
                if (irx > 0 && iry > 0)
                    figure.Segments.Add(new ArcSegment(PointOnEllipse(center, irx, iry, StartAngle), new Size(irx, iry), 0, large, back, true));
            }
            return new PathGeometry(new[] { figure });
        }
    }
}
