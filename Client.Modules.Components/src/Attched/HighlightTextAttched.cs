/*
 * Three attached properties can be stored on any DependencyObject through static get/set pairs: a
 * nullable IsToggled flag, an Index that defaults to -1, and an IsFindText flag that defaults to
 * false. The IsToggled change callback only checks whether the target is a Run and returns if it
 * is not.
 */
using System.Windows;
using System.Windows.Documents;

namespace Client.Modules.Components.Attched
{
    public class HighlightTextAttched
    {
        /// <summary>
        /// The property is registered as bool? with a null default, so GetIsToggled returns null
        /// until a value is set. SetIsToggled takes a plain bool, so this accessor cannot put null
        /// back.
        /// </summary>
        public static readonly DependencyProperty IsToggledProperty = DependencyProperty.RegisterAttached("IsToggled", typeof(bool?), typeof(HighlightTextAttched), new PropertyMetadata(null,
            (s, e) =>
                {
                    if (!(s is Run)) { return; }
                }));

        public static bool? GetIsToggled(DependencyObject obj)
        {
            return (bool?)obj.GetValue(IsToggledProperty);
        }

        public static void SetIsToggled(DependencyObject obj, bool value)
        {
            obj.SetValue(IsToggledProperty, value);
        }

        /// <summary>
        /// The default is -1 rather than 0, so an element with no index set reads differently from
        /// index 0.
        /// </summary>
        public static readonly DependencyProperty IndexProperty = DependencyProperty.RegisterAttached("Index", typeof(int), typeof(HighlightTextAttched), new PropertyMetadata(-1));

        public static int GetIndex(DependencyObject obj)
        {
            return (int)obj.GetValue(IndexProperty);
        }

        public static void SetIndex(DependencyObject obj, int value)
        {
            obj.SetValue(IndexProperty, value);
        }

        public static readonly DependencyProperty IsFindTextProperty = DependencyProperty.RegisterAttached("IsFindText", typeof(bool), typeof(HighlightTextAttched), new PropertyMetadata(false));

        public static bool GetIsFindText(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsFindTextProperty);
        }

        public static void SetIsFindText(DependencyObject obj, bool value)
        {
            obj.SetValue(IsFindTextProperty, value);
        }

    }
}
