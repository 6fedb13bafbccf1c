/*
 * UserControl logo base with no code beyond loading the visual content declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Client.Controls.View.IconControls
{
    /// <summary>
    /// LogoBase.xaml 的交互逻辑
    /// </summary>
    public partial class LogoBase : UserControl
    {
        public LogoBase()
        {
            InitializeComponent();
        }
    }
}
