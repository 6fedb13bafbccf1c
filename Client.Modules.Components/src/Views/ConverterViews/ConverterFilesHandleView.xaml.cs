/*
 * Code-behind that copies a number typed into a text box onto the ItemsCount of the panel's view
 * model. The text box's TextChanged event drives it. The handler checks which of two generic list
 * view model types the DataContext is, and writes to that one.
 */
using Client.Common;
using Client.Modules.Components.Enums;
using Client.Modules.Components.Models;
using Client.Modules.Components.ViewModels.ConverterViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Client.Modules.Components.Views.ConverterViews
{
    /// <summary>
    /// ConverterFilesHandleView.xaml 的交互逻辑
    /// </summary>
    public partial class ConverterFilesHandleView : StackPanel
    {
        public ConverterFilesHandleView()
        {
            InitializeComponent();

            this.DataContextChanged += ConverterFilesHandleView_DataContextChanged;
        }

        private void ConverterFilesHandleView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }
   
        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox TB =  sender as TextBox;
            int result = 0;
            if (TB != null)
            {
                // Text that does not parse as an int, such as an empty box or "12a", leaves
                // ItemsCount at its last value; "-3" parses and is passed on as it is.
                if (int.TryParse(TB.Text, out result))
                {
                   // The pages list either ConvertModel or PdfModel rows.
                   BaseListOpreationViewModel<ConvertModel> vmodel = this.DataContext as BaseListOpreationViewModel<ConvertModel>;
                    if (vmodel != null)
                    {
                        vmodel.ItemsCount = result;
                    }
                    else if (this.DataContext is BaseListOpreationViewModel<PdfModel> pdfmodel)
                    {
                        pdfmodel.ItemsCount = result;
                    }
                }
            }
        }
    }
}
