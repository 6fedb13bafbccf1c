/*
 * Code-behind that forwards a radio button selection to the translate options view model. When a
 * button is checked, the SplitOutputModel bound to that button is passed to ChangedOutputCommand.
 * If the view model, the element or the item is missing, the handler does nothing.
 */
using Client.Modules.Components.ViewModels;
using Client.Modules.Components.Models;
using System.Windows;
using System.Windows.Controls;

namespace Client.Modules.Components.Views
{
    /// <summary>
    /// TranslateOptionsView.xaml 的交互逻辑
    /// </summary>
    public partial class TranslateOptionsView : UserControl
    {
        public TranslateOptionsView()
        {
            InitializeComponent();
        }

        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            SetTranslateOptionsViewModel model = this.DataContext as SetTranslateOptionsViewModel;
            if (model != null)
            {
                FrameworkElement element = sender as FrameworkElement;
                if (element != null)
                {
                    SplitOutputModel item = element.DataContext as SplitOutputModel;
                    if (item != null)
                    {
                        // The null-conditional call also skips this step when the command is not
                        // set.
                        model.ChangedOutputCommand?.Execute(item);
                    }
                }
            }
        }
    }
}
