/*
 * Holds the fingerprint sign's bindable state as WPF dependency properties on a DrawPathBehavior:
 * three flags and a duration. Each is registered with plain metadata and no change callback, so a
 * value set by binding, style or code is only stored and read back.
 */
using System.Windows;

namespace Client.Controls.Behaviors
{
    /// <summary>
    /// The fingerprint sign's states: drawing while loading, and the error and success marks,
    /// each drawing run lasting During seconds. The sign's art is blank, so nothing is drawn.
    /// </summary>
    public class AdvancedDrawPathBehavior : DrawPathBehavior
    {
        /// <summary>
        /// The three flags default to false and During defaults to 1.0, as given in each
        /// PropertyMetadata.
        /// </summary>
        public static readonly DependencyProperty IsLoadingProperty =
            DependencyProperty.Register(nameof(IsLoading), typeof(bool), typeof(AdvancedDrawPathBehavior), new PropertyMetadata(false));

        public static readonly DependencyProperty IsErrorProperty =
            DependencyProperty.Register(nameof(IsError), typeof(bool), typeof(AdvancedDrawPathBehavior), new PropertyMetadata(false));

        public static readonly DependencyProperty IsSuccessProperty =
            DependencyProperty.Register(nameof(IsSuccess), typeof(bool), typeof(AdvancedDrawPathBehavior), new PropertyMetadata(false));

        public static readonly DependencyProperty DuringProperty =
            DependencyProperty.Register(nameof(During), typeof(double), typeof(AdvancedDrawPathBehavior), new PropertyMetadata(1d));

        /// <summary>
        /// These CLR wrappers only forward to GetValue and SetValue. WPF bindings set the
        /// dependency property directly, so logic added to a setter would not run for bound values.
        /// </summary>
        public bool IsLoading
        {
            get { return (bool)GetValue(IsLoadingProperty); }
            set { SetValue(IsLoadingProperty, value); }
        }

        public bool IsError
        {
            get { return (bool)GetValue(IsErrorProperty); }
            set { SetValue(IsErrorProperty, value); }
        }

        public bool IsSuccess
        {
            get { return (bool)GetValue(IsSuccessProperty); }
            set { SetValue(IsSuccessProperty, value); }
        }

        /// <summary>
        /// There is no coercion or validation, so zero or negative values are stored as given.
        /// </summary>
        public double During
        {
            get { return (double)GetValue(DuringProperty); }
            set { SetValue(DuringProperty, value); }
        }
    }
}
