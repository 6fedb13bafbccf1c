/*
 * Code-behind for an animated login control whose animations start only when a caller invokes
 * Init.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Client.Modules.LoginV2.Views
{
    /// <summary>
    /// LoginBubbles.xaml 的交互逻辑
    /// </summary>
    public partial class LoginBubbles : UserControl
    {
        public LoginBubbles()
        {
            InitializeComponent();
            Loaded += LoginBubbles_Loaded;
        }

        private void LoginBubbles_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Starts the Wave, OuterDots, InnerDots and TextDots storyboards from the control's
        /// resources. If a key is missing or is not a Storyboard, the cast yields null and Begin
        /// throws.
        /// </summary>
        public void Init()
        {
            (Resources["Wave"] as Storyboard).Begin();
            (Resources["OuterDots"] as Storyboard).Begin();
            (Resources["InnerDots"] as Storyboard).Begin();
            (Resources["TextDots"] as Storyboard).Begin();
        }

        private void KRLogin_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
