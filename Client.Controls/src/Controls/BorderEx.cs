using System.Windows.Controls;

namespace Client.Controls.Controls
{
    /// <summary>
    /// The frame around the login panels.
    /// </summary>
    public class BorderEx : Border
    {
    }
}
