/*
 * Code-behind for a user control whose constructor only loads its XAML content through
 * InitializeComponent.
 */
using System.Windows.Controls;
using System.Windows;

namespace Client.Modules.Components.Views
{
    /// <summary>
    /// TELBEZO666Web.xaml 的交互逻辑
    /// </summary>
    public partial class TELBEZO666Web : UserControl
    {
        public TELBEZO666Web()
        {
            InitializeComponent();
        }

        private void frame_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
