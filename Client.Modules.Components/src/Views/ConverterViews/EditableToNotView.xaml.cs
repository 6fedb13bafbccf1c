/*
 * Code-behind for a WPF user control whose layout is declared in its XAML.
 */
using System.Windows.Controls;


namespace Client.Modules.Components.Views.ConverterViews
{
    /// <summary>
    /// EditableToNotView.xaml 的交互逻辑
    /// </summary>
    public partial class EditableToNotView : UserControl
    {
        public EditableToNotView()
        {
            // Loads the XAML-defined content into this control.
            InitializeComponent();
        }
    }
}
