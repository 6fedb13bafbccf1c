/*
 * Code-behind for a WPF window that never truly closes: a close request is cancelled, and the
 * window is minimized and removed from the taskbar so the same instance can be shown again. Loaded
 * is forwarded to the view model. A share toggle shows a tips panel, and that panel becoming
 * visible moves focus to an email box after a delay; leaving that box unchecks the toggle, which
 * hides the panel again. A settings panel opened by a button is hidden by any window mouse-down
 * whose source is not the panel or an element FindParent resolves to it.
 */
using Client.Common.Base;
using Client.Modules.LoginV2.ViewModels;
using System;
using System.ComponentModel;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace Client.Modules.LoginV2.Views
{
    /// <summary>
    /// TextTranslateView.xaml 的交互逻辑
    /// </summary>
    public partial class TextTranslateView : Window
    {
        public TextTranslateView()
        {
            this.InitializeComponent();
            //避免关闭窗体后不能重新打开
            this.Loaded += TextTranslateView_Loaded;
            Closing += TextTranslateView_Closing;
        }



        private void TextTranslateView_Closing(object sender, CancelEventArgs e)
        {
            // Cancelling keeps the window object alive, while minimizing and dropping it from the
            // taskbar make it look closed to the user.
            e.Cancel = true;
            WindowState = WindowState.Minimized;
            ShowInTaskbar = false;
            
        }

        private void TextTranslateView_Loaded(object sender, RoutedEventArgs e)
        {
            if (DataContext is TextTranslateViewViewModel viewModel)
            {
                // Runs on every Loaded event, and only when the DataContext is this view model
                // type; any other DataContext is ignored.
                viewModel.LoadedAction();
            }
        }

        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount == 2)
            {
                // A double-click while Maximized gives Normal, and from Normal or Minimized gives
                // Maximized; the checks below then swap the maximize and restore buttons to match.
                WindowState = (WindowState == WindowState.Maximized) ? WindowState.Normal : WindowState.Maximized;
                if (WindowState == WindowState.Maximized)
                {
                    maxbtn.Visibility = System.Windows.Visibility.Hidden;
                    resbtn.Visibility = System.Windows.Visibility.Visible;
                }
                if (WindowState == WindowState.Normal)
                {
                    maxbtn.Visibility = System.Windows.Visibility.Visible;
                    resbtn.Visibility = System.Windows.Visibility.Hidden;
                }
            }
            else
            {
                // A single press starts a drag of the window, which DragMove allows because the
                // left button is down in this handler.
                this.DragMove();
            }
        }

        private void Sharebtn_Checked(object sender, RoutedEventArgs e)
        {
            this.dltips.Visibility = Visibility.Visible;
        }

        private void Dltips_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is bool flag)
            {
                if (flag)
                {
                    // Observable.Start runs on a pool thread, so ObserveOn returns to the UI
                    // dispatcher; the half-second delay plus a Loaded-priority dispatch let the
                    // panel finish layout before the box takes focus with the caret after its
                    // text.
                    Observable
                        .Start(() => {})
                       .Delay(TimeSpan.FromSeconds(0.5))
                       .ObserveOn(Application.Current.Dispatcher)
                       .Subscribe(Y=> {
                           this.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() => {
                               Keyboard.Focus(this.emailtb0);
                               emailtb0.Focus();
                               this.emailtb0.SelectionStart = this.emailtb0.Text.Length;
                           }));
                       });
                }
            }
        }

        private void Emailtb0_LostFocus(object sender, RoutedEventArgs e)
        {
            // Unchecking raises Sharebtn_Unchecked, which hides the tips panel.
            this.sharebtn.IsChecked = false;
        }

        private void Sharebtn_Unchecked(object sender, RoutedEventArgs e)
        {
            this.dltips.Visibility = Visibility.Hidden;
        }

        private void Sysbtn_Click(object sender, RoutedEventArgs e)
        {
            this.settings.Visibility = Visibility.Visible;
        }

        private void Settings_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            Console.WriteLine("Settings_PreviewMouseDown");
        }

        private void Window_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            Console.WriteLine("Window_PreviewMouseDown");

            // The panel stays open only when the source is settings itself or the first Border or
            // settings-named ancestor found is settings; a null source makes FindParent return
            // null, so the panel hides.
            if (!(FindParent<Border>(e.Source as DependencyObject) == settings ||e.Source == settings))
            {
                this.settings.Visibility = Visibility.Hidden;
            }
        }
        public static T FindParent<T>(DependencyObject element) where T : DependencyObject
        {
            DependencyObject parent = null;
            try
            {
                // Walks up the visual tree from element and stops at the first ancestor of type T
                // or the first FrameworkElement named "settings"; reaching the root gives null. A
                // non-FrameworkElement ancestor makes the cast null and throws, and a null element
                // makes GetParent throw, so both paths end in the catch and return null.
                parent = VisualTreeHelper.GetParent(element);
                while (parent != null && !(parent is T || (parent as FrameworkElement).Name == "settings"))
                    parent = VisualTreeHelper.GetParent(parent);
            }
            catch
            {
                parent = null;
            }
            return parent as T;
        }
        private void ToggleButton_Click(object sender, RoutedEventArgs e)
        {
            // Publishes this key with an empty payload; whatever subscribes to it reacts.
            MessageBase.Notify("AddtionalTranslateTypeMenuUpdate","");
        }
    }
}
