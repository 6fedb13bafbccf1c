/*
 * Grid-based icon with no logic of its own; InitializeComponent supplies its content.
 */
using System.Windows;
using System.Windows.Controls;

namespace Client.Controls.View.IconControls
{
    /// <summary>
    /// Exit.xaml 的交互逻辑
    /// </summary>
    public partial class Exit : Grid
    {
        public Exit()
        {
            InitializeComponent();
        }
    }
}
