/*
 * Login input grid. When the user name box loads, it is focused with the caret at the end after a
 * delay. The password box selects all on focus.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Windows.Ink;
using Client.Common.Base;

namespace Client.Modules.Components.Views
{
    /// <summary>
    /// LoginInputView.xaml 的交互逻辑
    /// </summary>
    public partial class LoginInputView : Grid
    {
        public LoginInputView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Holds the user name box captured in UserName_Loaded, for the delayed focus action.
        /// </summary>
        private TextBox tbUser;

        /// <summary>
        /// With everything selected, typing replaces the existing password instead of appending to
        /// it.
        /// </summary>
        private void pass_GotFocus(object sender, RoutedEventArgs e)
        {
            (sender as PasswordBox).SelectAll();
        }

        private void UserName_Loaded(object sender, RoutedEventArgs e)
        {
            tbUser = sender as TextBox;
            // DelayAction waits 0.5 before the dispatch, and Loaded priority defers the focus
            // further. This lets the keyboard focus and the caret, placed after the last
            // character, take effect once layout has settled.
            PrismAsyncHelper.DelayAction(() =>
             {
                 Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() =>
                 {
                     Keyboard.Focus(tbUser);
                     tbUser.Focus();
                     tbUser.SelectionStart = tbUser.Text.Length;
                 }));

             }, 0.5);
        }
    }
}
