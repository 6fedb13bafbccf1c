/*
 * Code-behind for a user control shown in a window: the OK button takes focus once loaded, and
 * ShowDialog places the host window at the top edge before showing it as a modal dialog.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Client.Modules.Components.ViewModels;
using Client.Controls.Base;
using Client.Service.StaticService;

namespace Client.Modules.Components.Views
{
    /// <summary>
    /// SetLang.xaml 的交互逻辑
    /// </summary>
    public partial class SetLang : UserControl
    {
        public SetLang()
        {
            InitializeComponent();

        }
        private void okbtn_Loaded(object sender, RoutedEventArgs e)
        {
            okbtn.Focus();
        }

        public void ShowDialog()
        {
            // The control must already sit in a window for GetWindow to find it; Top is set first
            // because ShowDialog blocks until the window closes.
            Window.GetWindow(this).Top = 0;
            Window.GetWindow(this).ShowDialog();
        }

        private void Cancelbtn_Loaded(object sender, RoutedEventArgs e)
        {
        }
        private void CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
        }
    }

}
