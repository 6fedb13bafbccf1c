/*
 * Code-behind for a StackPanel-based output view; it only loads its markup through
 * InitializeComponent and adds no logic.
 */
using System.Windows.Controls;

namespace Client.Modules.Components.Views.ConverterViews
{
    /// <summary>
    /// ConverterOutputView.xaml 的交互逻辑
    /// </summary>
    public partial class ConverterOutputView : StackPanel
    {
        public ConverterOutputView()
        {
            InitializeComponent();
        }
    }
}
