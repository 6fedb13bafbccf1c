/*
 * A Grid whose content comes entirely from its XAML.
 */
using System.Windows.Controls;

namespace Client.Modules.Components.Views
{
    /// <summary>
    /// LoginConnectingView.xaml 的交互逻辑
    /// </summary>
    public partial class LoginConnectingView : Grid
    {
        public LoginConnectingView()
        {
            InitializeComponent();
        }
    }
}
