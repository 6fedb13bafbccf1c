// Stand-in for Microsoft.Expression.Controls.LayoutPath (Blend SDK's Microsoft.Expression.Controls.dll).
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media.Animation;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/expression/2010/controls", "Microsoft.Expression.Controls")]

namespace Microsoft.Expression.Controls
{
    /// <summary>
    /// A path for a PathListBox to lay its items along: the outline of SourceElement, starting at
    /// the fraction Start (0 to 1) of its length. Animatable, so Start can be animated.
    /// </summary>
    public sealed class LayoutPath : Animatable
    {
        public static readonly DependencyProperty SourceElementProperty = DependencyProperty.Register(
            "SourceElement", typeof(FrameworkElement), typeof(LayoutPath), new PropertyMetadata(null));
        public static readonly DependencyProperty StartProperty = DependencyProperty.Register(
            "Start", typeof(double), typeof(LayoutPath), new PropertyMetadata(0d));

        public FrameworkElement SourceElement
        {
            get { return (FrameworkElement)GetValue(SourceElementProperty); }
            set { SetValue(SourceElementProperty, value); }
        }

        public double Start
        {
            get { return (double)GetValue(StartProperty); }
            set { SetValue(StartProperty, value); }
        }

        protected override Freezable CreateInstanceCore()
        {
            return new LayoutPath();
        }
    }
}
