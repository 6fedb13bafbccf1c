/*
 * Ties a WPF element's window to its view model. On each DataContextChanged, one shared
 * PropertyChanged handler moves from the old ViewModelBase to the new one, and it closes the
 * window once IsClose turns true.
 */
using System.ComponentModel;
using System.Windows;
using Client.Common.ViewModel;

namespace Client.Controls.Controls
{
    public static class CloseWindowHelper
    {
        /// <summary>
        /// Closes the element's window once its data context (a ViewModelBase) sets IsClose.
        /// </summary>
        public static void CloseOnIsClose(FrameworkElement element)
        {
            PropertyChangedEventHandler handler = (sender, e) =>
            {
                if (e.PropertyName == nameof(ViewModelBase.IsClose) && ((ViewModelBase)sender).IsClose)
                    Window.GetWindow(element)?.Close();
            };
            // Only later changes are seen, so call this before DataContext is set.
            element.DataContextChanged += (sender, e) =>
            {
                if (e.OldValue is ViewModelBase old)
                    old.PropertyChanged -= handler;
                if (e.NewValue is ViewModelBase now)
                    now.PropertyChanged += handler;
            };
        }
    }
}
