/*
 * Shows license text in a rich text box when the control loads. It picks a zh-CN or en-US
 * XamlPackage resource from Client.Common according to SepicalLang, and the OK button closes the
 * hosting window. Focus and scroll position are set as the parts load.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Client.Modules.Components.Views
{
    /// <summary>
    /// Linsence.xaml 的交互逻辑
    /// </summary>
    public partial class Linsence : UserControl
    {
        public Linsence()
        {
            InitializeComponent();

            Loaded += Linsence_Loaded;
        }

        private void Linsence_Loaded(object sender, RoutedEventArgs e)
        {
            Uri uri = null;
            // Only the exact value "zh-CN" selects the Chinese text. Any other value, including
            // null, loads the English file.
            if (Service.StaticService.CacheService.Current.SepicalLang == "zh-CN")
            {
                uri = new Uri("/Client.Common;component/License/zh-CN.xaml", UriKind.RelativeOrAbsolute);
            }
            else
            {
                uri = new Uri("/Client.Common;component/License/en-US.xaml", UriKind.RelativeOrAbsolute);
            }

            // The range covers the whole document, so Load replaces whatever content the box
            // already held.
            TextRange range = new TextRange(rich.Document.ContentStart, rich.Document.ContentEnd);
            System.Windows.Resources.StreamResourceInfo info = System.Windows.Application.GetResourceStream(uri);
            // The using block closes the resource stream as soon as Load has read it.
            using (info.Stream)
            {
                range.Load(info.Stream, System.Windows.DataFormats.XamlPackage);
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Window.GetWindow(this).Close();
        }

        private void PART_ContentHost_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as ScrollViewer).ScrollToTop();
        }

        private void OkBtn_Loaded(object sender, RoutedEventArgs e)
        {
            okBtn.Focus();
        }
    }
}
