/*
 * A Border-based icon whose look is defined entirely in XAML; the constructor only loads that
 * markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Client.Controls.View.IconControls
{
    /// <summary>
    /// OK.xaml 的交互逻辑
    /// </summary>
    public partial class OK : Border
    {
        public OK()
        {
            InitializeComponent();
        }
    }
}
