/*
 * Code-behind for a UserControl that only loads its markup through InitializeComponent and holds
 * no logic of its own.
 */
using System.Windows.Controls;

namespace Client.Modules.Components.Views.ConverterViews
{
    /// <summary>
    /// PdfCombinedSplitView.xaml 的交互逻辑
    /// </summary>
    public partial class PdfCombinedSplitView : UserControl
    {
        public PdfCombinedSplitView()
        {
            InitializeComponent();
        }
    }
}
