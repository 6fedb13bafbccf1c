/*
 * Pauses the "RunWater" storyboard in the control's resources while the menu is hovered and starts
 * it when the pointer leaves; both handlers look it up by key on each call.
 */
using Client.Common;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Client.Modules.LoginV2.Views
{
    /// <summary>
    /// MainMenuWater.xaml 的交互逻辑
    /// </summary>
    public partial class MainMenuWater : UserControl
    {
    
        public MainMenuWater()
        {
            
            InitializeComponent();
        }

        public void HandleMenuOver()
        {
            Storyboard storyboard = this.Resources["RunWater"] as Storyboard;

            storyboard.Pause();

        }


        public void HandleMenuLeave()
        {

            Storyboard storyboard = this.Resources["RunWater"] as Storyboard;

            // Begin starts the storyboard from its beginning rather than resuming where Pause
            // stopped it.
            storyboard.Begin();

        }
    }
}
