/*
 * Border icon whose content comes entirely from its XAML. The code only calls InitializeComponent.
 */
using System.Windows.Controls;

namespace Client.Controls.View.IconControls
{
    /// <summary>
    /// TextTranslate.xaml 的交互逻辑
    /// </summary>
    public partial class TextTranslate : Border
    {
        public TextTranslate()
        {
            InitializeComponent();
        }
    }
}
