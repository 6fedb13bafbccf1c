/*
 * Two attached boolean properties that forward changes to any element implementing IInverseColor,
 * calling its InverseColor method. IsInverseColor passes ItemMouseType.Checked and IsInverseColor2
 * passes ItemMouseType.MouseOver, so checked and hover states can be signalled separately. Both
 * default to false, and WPF runs the callback only when the value actually changes.
 */
using System.Windows;

namespace Client.Controls.View.IconControls {
  /// <summary>
    /// csys图标的附加反转属性
    /// </summary>
    public class IconChnageColorAttched {
        /// <summary>
        /// 是否反转图标的附加属性
        /// </summary>
        public static readonly DependencyProperty IsInverseColorProperty =
            DependencyProperty.RegisterAttached("IsInverseColor", typeof(bool), typeof(IconChnageColorAttched), new PropertyMetadata(false,
                new PropertyChangedCallback((s,e)=> {
                    if(s is UIElement element) {
                        if(e.NewValue is bool isInverse) {
                            // On an element that does not implement IInverseColor, the value is
                            // stored but nothing visible happens.
                            if(element is IInverseColor inverseColorIcon) {
                                inverseColorIcon.InverseColor(isInverse, ItemMouseType.Checked);
                            }
                        }
                    }
                })));

        /// <summary>
        /// PdfRotateViewIcon also reads this value inside InverseColor, so it acts as state as well
        /// as a trigger.
        /// </summary>
        public static bool GetIsInverseColor(DependencyObject obj) {
            return (bool)obj.GetValue(IsInverseColorProperty);
        }

        public static void SetIsInverseColor(DependencyObject obj, bool value) {
            obj.SetValue(IsInverseColorProperty, value);
        }



        /// <summary>
        /// Same wiring as IsInverseColorProperty, but the call is tagged MouseOver, which
        /// PdfRotateViewIcon uses to dim itself.
        /// </summary>
        public static readonly DependencyProperty IsInverseColor2Property =
            DependencyProperty.RegisterAttached("IsInverseColor2", typeof(bool), typeof(IconChnageColorAttched), new PropertyMetadata(false,
                new PropertyChangedCallback((s, e) => {
                    if (s is UIElement element) {
                        if (e.NewValue is bool isInverse) {
                            if(element is IInverseColor inverseColorIcon) {
                                inverseColorIcon.InverseColor(isInverse, ItemMouseType.MouseOver);
                            }
                        }
                    }
                })));

        public static bool GetIsInverseColor2(DependencyObject obj) {
            return (bool)obj.GetValue(IsInverseColor2Property);
        }

        public static void SetIsInverseColor2(DependencyObject obj, bool value) {
            obj.SetValue(IsInverseColor2Property, value);
        }
    }
}
