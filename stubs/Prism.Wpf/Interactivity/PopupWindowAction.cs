// Stand-in for Prism.Interactivity.PopupWindowAction (Prism.Wpf.dll, Prism 6).
using System;
using System.Windows;
using System.Windows.Interactivity;
using Prism.Interactivity.InteractionRequest;

namespace Prism.Interactivity
{
    /// <summary>
    /// Shows WindowContent in a new window for an interaction request. The content and its data
    /// context, where they are IInteractionRequestAware, get the notification and a
    /// FinishInteraction that closes the window; the request's callback runs once it has closed.
    /// </summary>
    public class PopupWindowAction : TriggerAction<FrameworkElement>
    {
        public static readonly DependencyProperty WindowContentProperty = DependencyProperty.Register(
            "WindowContent", typeof(FrameworkElement), typeof(PopupWindowAction), new PropertyMetadata(null));
        public static readonly DependencyProperty IsModalProperty = DependencyProperty.Register(
            "IsModal", typeof(bool), typeof(PopupWindowAction), new PropertyMetadata(false));
        public static readonly DependencyProperty WindowStyleProperty = DependencyProperty.Register(
            "WindowStyle", typeof(Style), typeof(PopupWindowAction), new PropertyMetadata(null));

        public FrameworkElement WindowContent
        {
            get { return (FrameworkElement)GetValue(WindowContentProperty); }
            set { SetValue(WindowContentProperty, value); }
        }

        public bool IsModal
        {
            get { return (bool)GetValue(IsModalProperty); }
            set { SetValue(IsModalProperty, value); }
        }

        public Style WindowStyle
        {
            get { return (Style)GetValue(WindowStyleProperty); }
            set { SetValue(WindowStyleProperty, value); }
        }

        protected override void Invoke(object parameter)
        {
            var args = parameter as InteractionRequestedEventArgs;
            // Content still shown in another window cannot be given a second parent.
            if (args == null || (WindowContent != null && WindowContent.Parent != null))
                return;
            var notification = args.Context;
            var window = new Window { DataContext = notification, Title = notification.Title };
            // With no WindowContent, the window shows only the notification's Content, with no
            // buttons. Prism instead opens its default notification window, or for an
            // IConfirmation its confirmation window, whose OK and Cancel buttons set Confirmed.
            window.Content = WindowContent ?? notification.Content;
            if (WindowContent != null)
            {
                foreach (var aware in new[] { WindowContent as IInteractionRequestAware, WindowContent.DataContext as IInteractionRequestAware })
                {
                    if (aware == null)
                        continue;
                    aware.Notification = notification;
                    aware.FinishInteraction = () => window.Close();
                }
            }
            if (AssociatedObject != null)
                window.Owner = Window.GetWindow(AssociatedObject);
            if (WindowStyle != null)
                window.Style = WindowStyle;
            var callback = args.Callback;
            EventHandler closed = null;
            closed = (s, e) =>
            {
                window.Closed -= closed;
                window.Content = null;
                callback?.Invoke();
            };
            window.Closed += closed;
            if (IsModal)
                window.ShowDialog();
            else
                window.Show();
        }
    }
}
