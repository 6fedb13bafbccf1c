using System.Windows.Controls;

namespace Client.Controls.Controls
{
    /// <summary>
    /// A section of a PanelBar.
    /// </summary>
    public class CustomExpander : Expander
    {
    }
}
