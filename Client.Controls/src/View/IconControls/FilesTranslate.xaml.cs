/*
 * Border-based icon with no behavior beyond building the visual tree declared in its XAML.
 */
using System.Windows.Controls;

namespace Client.Controls.View.IconControls
{
    /// <summary>
    /// FilesTranslate.xaml 的交互逻辑
    /// </summary>
    public partial class FilesTranslate : Border
    {
        public FilesTranslate()
        {
            InitializeComponent();
        }
    }
}
