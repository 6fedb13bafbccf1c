/*
 * Subscribes to the attached TextBox's LostFocus from OnAttached until OnDetaching. Each time the
 * box loses focus while empty or holding only whitespace, DefaultText is written into it. Text the
 * user typed is left untouched.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace Client.Modules.Components.Views
{
    /// <summary>
    /// Gives a TextBox a default text, which comes back when the box is left empty.
    /// </summary>
    public class DefaultTextBehavior : Behavior<TextBox>
    {
        public static readonly DependencyProperty DefaultTextProperty =
            DependencyProperty.Register("DefaultText", typeof(string), typeof(DefaultTextBehavior), new PropertyMetadata(null));

        public string DefaultText
        {
            get { return (string)GetValue(DefaultTextProperty); }
            set { SetValue(DefaultTextProperty, value); }
        }

        protected override void OnAttached()
        {
            AssociatedObject.LostFocus += AssociatedObject_LostFocus;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.LostFocus -= AssociatedObject_LostFocus;
        }

        private void AssociatedObject_LostFocus(object sender, RoutedEventArgs e)
        {
            // Whitespace counts as empty, so a box holding only spaces also gets DefaultText back.
            if (string.IsNullOrWhiteSpace(AssociatedObject.Text))
            {
                AssociatedObject.Text = DefaultText;
            }
        }
    }
}
