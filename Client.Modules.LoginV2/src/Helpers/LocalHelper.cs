// Stand-in for the screen-word pickup's window helper: the global keyboard hook that remembers the
// program the text was picked from is not part of the shipped code, so there is no window to paste
// into. The text is put on the clipboard for the user to paste there.
using System.Windows.Forms;

namespace Client.Modules.LoginV2.Helpers
{
    public static class LocalHelper
    {
        public static void InsertTargetWindowText(string text)
        {
            Clipboard.SetDataObject(text, true);
        }
    }
}
