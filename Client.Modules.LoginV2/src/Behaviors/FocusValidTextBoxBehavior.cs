using System.Windows.Controls;
using System.Windows.Interactivity;

namespace Client.Modules.LoginV2.Behaviors
{
    /// <summary>
    /// Attached to the e-mail box of the text translation window. Nothing sets or calls anything on
    /// it, and the window's code already moves the focus into the box when it opens.
    /// </summary>
    public class FocusValidTextBoxBehavior : Behavior<TextBox>
    {
    }
}
