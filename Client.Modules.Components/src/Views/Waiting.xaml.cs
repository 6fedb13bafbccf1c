/*
 * A waiting indicator control whose behavior is set through dependency properties. IsShow switches
 * the control's Visibility. ShowMainWait sets IsShow, IsMain, IsRepeat and Start together, so
 * binding that one property starts or stops the indicator. IsMain, IsRepeat, Start, AutoStart and
 * Message have no change callback here and only hold values.
 */
using Client.Common;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media.Animation;

namespace Client.Modules.Components.Views
{
    /// <summary>
    /// Waiting.xaml 的交互逻辑
    /// </summary>
    public partial class Waiting : UserControl
    {
        public Waiting()
        {
            InitializeComponent();
        }

        public static readonly DependencyProperty IsMainProperty = DependencyProperty.Register("IsMain", typeof(bool), typeof(Waiting), new PropertyMetadata(false));

        public bool IsMain
        {
            get
            {
                return (bool)GetValue(IsMainProperty);
            }
            set
            {
                SetValue(IsMainProperty, value);
            }
        }

        /// <summary>
        /// This is the only flag that defaults to true, so repeating stays on unless it is turned
        /// off.
        /// </summary>
        public static readonly DependencyProperty IsRepeatProperty = DependencyProperty.Register("IsRepeat", typeof(bool), typeof(Waiting), new PropertyMetadata(true));

        public bool IsRepeat
        {
            get
            {
                return (bool)GetValue(IsRepeatProperty);
            }
            set
            {
                SetValue(IsRepeatProperty, value);
            }
        }
        public static readonly DependencyProperty StartProperty = DependencyProperty.Register("Start", typeof(bool), typeof(Waiting), new PropertyMetadata(false));

        public bool Start
        {
            get
            {
                return (bool)GetValue(StartProperty);
            }
            set
            {
                SetValue(StartProperty, value);
            }
        }

        public static readonly DependencyProperty AutoStartProperty = DependencyProperty.Register("AutoStart", typeof(bool), typeof(Waiting), new PropertyMetadata(false));

        public bool AutoStart
        {
            get
            {
                return (bool)GetValue(AutoStartProperty);
            }
            set
            {
                SetValue(AutoStartProperty, value);
            }
        }
        public static readonly DependencyProperty IsShowProperty = DependencyProperty.Register("IsShow", typeof(bool), typeof(Waiting), new PropertyMetadata(false, (d, e) =>
        {
            var wait = d as Waiting;

            if (wait != null)
            {
                // NewValue is a boxed bool, so ToString gives "True" or "False" and bool.Parse
                // reads it back. Hidden rather than Collapsed keeps the control's layout space
                // while it is not shown.
                if (!bool.Parse(e.NewValue.ToString()))
                {
                    wait.Visibility = Visibility.Hidden;
                }
                else
                {
                    wait.Visibility = Visibility.Visible;
                }
            }
        }));
        public bool IsShow
        {
            get
            {
                return (bool)GetValue(IsShowProperty);
            }
            set
            {
                SetValue(IsShowProperty, value);
            }
        }

        public static readonly DependencyProperty ShowMainWaitProperty = DependencyProperty.Register("ShowMainWait", typeof(bool), typeof(Waiting), new PropertyMetadata(false, (d, e) =>
        {
            var wait = d as Waiting;

            if (wait != null)
            {
                // Turning the switch off resets the flags (IsMain true, IsRepeat false, Start
                // false) but leaves IsShow as it was. The control therefore stays visible unless
                // IsShow is cleared separately.
                if (!bool.Parse(e.NewValue.ToString()))
                {
                    wait.IsMain = true;
                    wait.IsRepeat = false;
                    wait.Start = false;
                }
                else
                {
                    // Turning the switch on sets IsShow first, which makes the control visible
                    // through the IsShow callback before Start turns true.
                    wait.IsShow = true;
                    wait.IsMain = false;
                    wait.IsRepeat = true;
                    wait.Start = true;
                }
            }
        }));

        public bool ShowMainWait
        {
            get
            {
                return (bool)GetValue(ShowMainWaitProperty);
            }
            set
            {
                SetValue(ShowMainWaitProperty, value);
            }
        }
        /// <summary>
        /// Defaults to an empty string rather than null, so a binding on the text gets an empty
        /// string until a message is set.
        /// </summary>
        public static readonly DependencyProperty MessageProperty = DependencyProperty.Register("Message", typeof(string), typeof(Waiting), new PropertyMetadata(""));

        public string Message
        {
            get
            {
                return (string)GetValue(MessageProperty);
            }
            set
            {
                SetValue(MessageProperty, value);
            }
        }

    }
}
