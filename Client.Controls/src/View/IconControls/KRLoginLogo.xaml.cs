/*
 * Grid-based login logo with no logic beyond loading its XAML.
 */
using System.Windows.Controls;

namespace Client.Controls.View.IconControls
{
    /// <summary>
    /// KRLoginLogo.xaml 的交互逻辑
    /// </summary>
    public partial class KRLoginLogo : Grid
    {
        public KRLoginLogo()
        {
            InitializeComponent();
        }
    }
}
