/*
 * Grid-based icon with no code beyond loading its XAML content.
 */
using System.Windows.Controls;

namespace Client.Controls.View.IconControls
{
    /// <summary>
    /// Hide.xaml 的交互逻辑
    /// </summary>
    public partial class Hide : Grid
    {
        public Hide()
        {
            InitializeComponent();
        }
    }
}
