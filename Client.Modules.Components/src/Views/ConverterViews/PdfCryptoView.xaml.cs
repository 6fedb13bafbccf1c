using System.Windows.Controls;

namespace Client.Modules.Components.Views.ConverterViews
{
    /// <summary>
    /// PdfCryptoView.xaml 的交互逻辑
    /// </summary>
    public partial class PdfCryptoView : UserControl
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public PdfCryptoView()
        {
            // The XAML lays out the file list with its passwords and the encrypt/decrypt choice.
            InitializeComponent();
        }
    }
}
