/*
 * Code-behind for a WPF user control whose layout is declared in XAML.
 */
using System.Windows.Controls;


namespace Client.Modules.Components.Views.ConverterViews
{
    /// <summary>
    /// OfficeToPdfView.xaml 的交互逻辑
    /// </summary>
    public partial class OfficeToPdfView : UserControl
    {
        public OfficeToPdfView()
        {
            // Loads that XAML into this control.
            InitializeComponent();
        }
    }
}
