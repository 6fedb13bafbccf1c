/*
 * When the confirm button loads, keyboard focus moves to the new-password box if the view model is
 * resetting, and to the old-password box otherwise. Each password box copies its text into the
 * matching view model property as it changes.
 */
using Client.Modules.Components.ViewModels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace Client.Modules.Components.Views
{
    /// <summary>
    /// 修改密码
    /// </summary>
    public partial class Password : UserControl
    {
        public Password()
        {
            InitializeComponent();
        }

        private void okBtn_Loaded(object sender, RoutedEventArgs e)
        {
            if (DataContext is PasswordViewModel s)
            {
                if (s.IsReset)
                {
                    // Queuing at Render priority sets focus after the pending layout work instead
                    // of while the button is still loading.
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Render, new System.Action(() =>
                    {
                        Keyboard.Focus(newPass);
                        newPass.Focus();
                    }));
                }
                else
                {
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Render, new System.Action(() =>
                    {
                        Keyboard.Focus(oldPass);
                        oldPass.Focus();
                    }));
                }
            }
        }

        /// <summary>
        /// A password box hands what is typed in it to its own property of the view model.
        /// </summary>
        private void Pass_PasswordChanged(object sender, RoutedEventArgs e)
        {
            // PasswordBox.Password cannot be bound, so each change is copied here; any sender
            // other than the first two boxes is taken as the confirmation box.
            if (DataContext is PasswordViewModel s)
            {
                if (sender == oldPass)
                {
                    s.OldPass = oldPass.Password;
                }
                else if (sender == newPass)
                {
                    s.NewPass = newPass.Password;
                }
                else
                {
                    s.EnsureNewPass = ensureNewPass.Password;
                }
            }
        }
    }
}
