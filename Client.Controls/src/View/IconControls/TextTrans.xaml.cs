/*
 * Grid icon whose content comes entirely from its XAML. The code only calls InitializeComponent.
 */
using System.Windows.Controls;

namespace Client.Controls.View.IconControls
{
    /// <summary>
    /// TextTrans.xaml 的交互逻辑
    /// </summary>
    public partial class TextTrans : Grid
    {
        public TextTrans()
        {
            InitializeComponent();
        }
    }
}
