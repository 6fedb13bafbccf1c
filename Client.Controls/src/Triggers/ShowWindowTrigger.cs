/*
 * Shows a window when triggered. A Window set as content is reused and only hidden on close, while
 * any other element is wrapped in a new styled window each time. Both are centered on the primary
 * screen's working area when they first load and kept off the taskbar.
 */
using System.Windows;
using System.Windows.Interactivity;
using System.ComponentModel;

namespace Client.Controls.Triggers
{
    public class ShowWindowTrigger : TriggerAction<FrameworkElement>
    {
        public FrameworkElement WindowContent { get; set; }

        public Style WindowStyle { get; set; }

       

        protected override void Invoke(object parameter)
        {
            if (this.WindowContent is Window)
            {
                (this.WindowContent as Window).ShowInTaskbar = false;
                (this.WindowContent as Window).Closing += Window_Closing;
                (this.WindowContent as Window).Loaded += Window_Loaded;
                // A window hidden by Window_Closing is Collapsed, so it is made visible again
                // rather than shown anew.
                if((this.WindowContent as Window).Visibility==Visibility.Collapsed)
                { 
                    (this.WindowContent as Window).Visibility = Visibility.Visible;
                }
                else
                {
                    (this.WindowContent as Window).Show();
                }
            }
            else
            {
                Window window = new Window();
                window.Content = this.WindowContent;
                window.Style = this.WindowStyle;
                window.Loaded += Window_Loaded;
                window.Show();
                // Closing detaches the content so the same element can be put into a new window on
                // the next trigger.
                window.Closing += NewWindow_Closing;
                window.ShowInTaskbar = false;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Window self = sender as Window;
            // Example: a working area 1920 wide and a window 800 wide give Left = (1920 - 800) / 2
            // = 560.
            self.Left = (System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width - self.RenderSize.Width) / 2;
            self.Top =(System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height - self.RenderSize.Height) / 2;
            self.Loaded -= Window_Loaded;
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            (sender as Window).Visibility = Visibility.Collapsed;
            (sender as Window).Closing -= Window_Closing;
            e.Cancel = true;
        }
        private void NewWindow_Closing(object sender, CancelEventArgs e)
        {
            (sender as Window).Content = null;
        }
    }
}
