/*
 * A window whose code-behind only calls InitializeComponent, so its content and bindings are
 * defined in its XAML.
 */
using Client.Controls.Base;
using System.Reactive;
using System.Reactive.Linq;
using System.Windows;

namespace Client.Modules.Components.Views
{
    /// <summary>
    /// SetFileTranslateOptions.xaml 的交互逻辑
    /// </summary>
    public partial class SetFileTranslateOptions : Window
    {
        public SetFileTranslateOptions()
        {
            InitializeComponent();


        }


    }




}
