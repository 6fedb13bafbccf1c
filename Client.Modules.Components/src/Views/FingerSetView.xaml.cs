/*
 * Creates its own FingerSetViewModel as the DataContext. When the view loads, it gives that view
 * model its host window so messages have an owner. The as-cast skips this step if the DataContext
 * has since been replaced by another type.
 */
namespace Client.Modules.Components.Views
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class FingerSetView : UserControl
    {
        public FingerSetView()
        {
            this.InitializeComponent();
            // Insert code required on object creation below this point.
            this.DataContext = new FingerSetViewModel();
            this.Loaded += FingerSetView_Loaded;
        }

        private void FingerSetView_Loaded(object sender, RoutedEventArgs e)
        {
            FingerSetViewModel fingerViewModel = this.DataContext as FingerSetViewModel;
            if (fingerViewModel != null)
                fingerViewModel.win = Window.GetWindow(this);
        }
    }
}
