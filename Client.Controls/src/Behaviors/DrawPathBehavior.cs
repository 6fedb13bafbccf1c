using System.Windows;
using System.Windows.Interactivity;

namespace Client.Controls.Behaviors
{
    /// <summary>
    /// Draws the outline of a logo's shape; the logo art is blank, so there is nothing to draw.
    /// </summary>
    public class DrawPathBehavior : Behavior<FrameworkElement>
    {
    }
}
