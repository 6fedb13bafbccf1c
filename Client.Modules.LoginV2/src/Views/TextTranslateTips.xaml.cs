using System.Windows.Controls;

namespace Client.Modules.LoginV2.Views
{
    /// <summary>
    /// The notice the text translation window shows once the translation is copied.
    /// </summary>
    public partial class TextTranslateTips : UserControl
    {
        public TextTranslateTips()
        {
            InitializeComponent();
        }
    }
}
