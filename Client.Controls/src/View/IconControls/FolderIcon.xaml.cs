/*
 * UserControl folder icon whose appearance is defined wholly by its XAML.
 */
using System.Windows.Controls;

namespace Client.Controls.View.IconControls
{
    /// <summary>
    /// FolderIcon.xaml 的交互逻辑
    /// </summary>
    public partial class FolderIcon : UserControl
    {
        public FolderIcon()
        {
            InitializeComponent();
        }
    }
}
