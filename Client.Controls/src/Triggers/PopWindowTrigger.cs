/*
 * Extends Prism's PopupWindowAction to show interaction requests in three ways. Callback
 * notifications first get their content as data context, a ViewModelBase's LoadedCommand run and
 * their Action called. Confirm and message views are then hosted in a new borderless, topmost
 * window owned by the main window. A Window given as content lends its first inner Grid to a new
 * window for as long as that window is open, and anything else falls through to the base action.
 * Hosted windows reset the app lock flag on load and notify UpdateLockStatus on unload.
 */
using Prism.Interactivity;
using Prism.Interactivity.InteractionRequest;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows;
using Client.Controls.Controls;
using Client.Base.ModelBase;
using Client.Common.ViewModel;
using Client.Common.Base;

namespace Client.Controls.Triggers
{
    
    public class PopWindowTrigger : PopupWindowAction
    {
        public string WindowTitle
        {
            get { return (string)GetValue(WindowTitleProperty); }
            set { SetValue(WindowTitleProperty, value); }
        }

        public static readonly DependencyProperty WindowTitleProperty =
            DependencyProperty.Register("WindowTitle", typeof(string), typeof(PopWindowTrigger), new PropertyMetadata(null));
        /// <summary>
        /// Static list of the confirm data contexts assigned below; each is removed when its window
        /// closes.
        /// </summary>
        public static List<object> Objs = new List<object>();

        protected override void Invoke(object parameter)
        {
            // The parameter is expected to be InteractionRequestedEventArgs with a context.
            // is_Load records that a data context was already set or loaded, so the confirm branch
            // below does not replace it.
            InteractionRequestedEventArgs args = parameter as InteractionRequestedEventArgs;
            bool is_Load = false;
            if (args.Context is ICallBackNotification)
            {
                if ((args.Context).Content != null)
                {
                    this.WindowContent.DataContext = (args.Context).Content;
                    is_Load = true;

                }
                var contentControl = this.WindowContent as System.Windows.Controls.ContentControl;
                // When the content is a ContentControl hosting an element, the element's own data
                // context wins over the notification content just assigned.
                if (contentControl != null&& contentControl.Content is FrameworkElement)
                {
                    contentControl.DataContext = (contentControl.Content as FrameworkElement).DataContext;
                }
                if (this.WindowContent.DataContext is ViewModelBase)
                {
                    (this.WindowContent.DataContext as ViewModelBase).LoadedCommand.Execute(null);
                    is_Load = true;
                }
                (args.Context as ICallBackNotification).Action?.Invoke();
            }
            
            // Example: a callback notification whose content was assigned above reaches here with
            // is_Load true, so its content is neither reassigned nor added to Objs.
            if (this.WindowContent is EnsureView || this.WindowContent is MessageView || args.Context is EnsureNotification)
            {
                if (args.Context.Content != null&&!is_Load)
                {
                    this.WindowContent.DataContext = args.Context.Content;
                    Objs.Add(this.WindowContent.DataContext);
                }
                var window = new Window() { Title = WindowTitle };
                    window.Owner = Application.Current.MainWindow;
                    window.DataContext = this.WindowContent.DataContext;
                    window.Content = this.WindowContent;
                    window.WindowStyle = System.Windows.WindowStyle.None;
                    window.Style = this.WindowStyle;
                    window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    window.Topmost = true;
                

                // Activating again once the content loads brings the window forward. The handler
                // is kept in a variable so it can be detached on close.
                RoutedEventHandler activate = (sender,e) => { window.Activate(); };
                this.WindowContent.Loaded += activate;
                // On close the shared content leaves the window and drops this handler, so the
                // next request can host it again.
                window.Closed += (sender, e) => { this.WindowContent.Loaded -= activate; window.Content = null; Objs.Remove(window.DataContext); };
               
                window.Activate();
                window.Loaded += Window_Loaded;
                window.Unloaded += Window_Unloaded;
                // With IsModal, ShowDialog blocks Invoke until the window closes; otherwise Invoke
                // returns at once.
                if (this.IsModal)
                    window.ShowDialog();
                else
                {
                    window.Show();

                }
            }
            else
            {
                // The content Window acts only as a template and is never shown itself. Its root
                // must be a Grid whose first child is a Grid.
                var contentWindow = this.WindowContent as Window;
                if (contentWindow != null)
                {
                    var window = new Window() { Title = WindowTitle };
                    window.WindowStyle = System.Windows.WindowStyle.None;
                    // The inner Grid is removed from the template first, because an element can
                    // have only one parent and must leave it before becoming the new window's
                    // content.
                    var innerGrid = (contentWindow.Content as System.Windows.Controls.Grid).Children[0] as System.Windows.Controls.Grid;
                    (contentWindow.Content as System.Windows.Controls.Grid).Children.Remove((contentWindow.Content as System.Windows.Controls.Grid).Children[0]);
                    window.Content = innerGrid;
                    window.Style = contentWindow.Style;
                   window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    window.InvalidateVisual();

                    window.Loaded += Window_Loaded;
                    window.Unloaded += Window_Unloaded;
                    // On close the child goes back into the template window for the next request.
                    window.Closed += (sender, e) => { window.Content = null; (contentWindow.Content as System.Windows.Controls.Grid).Children.Insert(0, innerGrid); };

                    window.Show();
                    window.Activate();
                    // ShowInTaskbar is set after Show, so the window leaves the taskbar once it is
                    // already open.
                    window.ShowInTaskbar = false;
                }
                else
                {
                    // Removing the handlers before adding them keeps repeated invocations from
                    // stacking them on the same content. Removing a handler that is not attached
                    // does nothing.
                    this.WindowContent.Loaded -= Window_Loaded;
                    this.WindowContent.Unloaded -= Window_Unloaded;
                    this.WindowContent.Loaded += Window_Loaded;
                    this.WindowContent.Unloaded += Window_Unloaded;
                    base.Invoke(parameter);

                }

            }
        }

        private void Window_Unloaded(object sender, RoutedEventArgs e)
        {
            // Sent with an empty payload whenever a hosted window unloads.
            MessageBase.Notify("UpdateLockStatus", "");
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Clears the application lock flag as each hosted window loads.
            LockHelper.LockInfo.IsLockApp = false;
        }

        /// <summary>
        /// Hides the window and cancels the close, so the same Window object can be shown again.
        /// </summary>
        private void Window_Closing(object sender,CancelEventArgs e)
        {
            (sender as Window).Visibility = Visibility.Collapsed;
            e.Cancel = true;
        }
        private void Window_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
           
        }
        private void Window_Closed(object sender, EventArgs e)
        {

        }

        
        public Window CurrentWindow
        {
            get { return (Window)GetValue(CurrentWindowProperty); }
            set { SetValue(CurrentWindowProperty, value); }
        }

        // Using a DependencyProperty as the backing store for CurrentWindow.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty CurrentWindowProperty =
            DependencyProperty.Register("CurrentWindow", typeof(Window), typeof(PopWindowTrigger), new PropertyMetadata(null));


        public WindowMode WindowMode
        {
            get { return (WindowMode)GetValue(WindowModeProperty); }
            set { SetValue(WindowModeProperty, value); }
        }
        public static readonly DependencyProperty WindowModeProperty =
            DependencyProperty.Register("WindowMode", typeof(WindowMode), typeof(PopWindowTrigger), new PropertyMetadata(WindowMode.All, (s, e) =>
            {
                // Checks for null; no action is taken when the mode changes.
                if(e.NewValue==null)
                {
                    return;
                }
                

            }));
        
    }
}
