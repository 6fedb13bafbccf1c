using System.Windows.Controls;

namespace Client.Modules.Components.Views.ConverterViews
{
    /// <summary>
    /// WordCombinedSplitView.xaml 的交互逻辑
    /// </summary>
    public partial class WordCombinedSplitView : UserControl
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public WordCombinedSplitView()
        {
            // The XAML lays out the file list and the merge/split choice.
            InitializeComponent();
        }
    }
}
