/*
 * Code-behind for the compare view; its constructor only loads the XAML layout.
 */
using System.Windows.Controls;

namespace Client.Modules.Components.Views.ConverterViews
{
    /// <summary>
    /// CompareView.xaml 的交互逻辑
    /// </summary>
    public partial class CompareView : UserControl
    {
        public CompareView()
        {
            InitializeComponent();
        }
    }
}
