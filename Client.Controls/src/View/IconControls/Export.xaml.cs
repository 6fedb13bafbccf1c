/*
 * Border-based icon whose visuals come entirely from its XAML markup, with no extra logic.
 */
using System.Windows.Controls;

namespace Client.Controls.View.IconControls
{
    /// <summary>
    /// Export.xaml 的交互逻辑
    /// </summary>
    public partial class Export : Border
    {
        public Export()
        {
            InitializeComponent();
        }
    }
}
