/*
 * Code-behind of the folder picker. Browse opens a WinForms folder dialog seeded with the view
 * model's FolderPath and writes back the chosen path only on OK. OK and Cancel record the choice
 * on the interaction's confirmation and then end it.
 */
using System.Windows;
using System.Windows.Controls;
using Client.Controls.ViewModel;
using Prism.Interactivity.InteractionRequest;

namespace Client.Controls.View
{
    /// <summary>
    /// The folder picker that SelectFolderViewModel.CallSelectFolderWindowRequest asks for, shown
    /// by a PopWindowTrigger: the folder of its SelectFolderViewModel, and OK or cancel.
    /// </summary>
    public partial class SelectFolderView : UserControl
    {
        public SelectFolderView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// DataContext is cast on every use, so each handler needs a SelectFolderViewModel to be
        /// set.
        /// </summary>
        private SelectFolderViewModel ViewModel => (SelectFolderViewModel)DataContext;

        private void Browse_Click(object sender, RoutedEventArgs e)
        {
            using (var dialog = new System.Windows.Forms.FolderBrowserDialog { SelectedPath = ViewModel.FolderPath })
            {
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    ViewModel.FolderPath = dialog.SelectedPath;
            }
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            Finish(true);
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            Finish(false);
        }

        /// <summary>
        /// Notification must be an IConfirmation or the cast throws. Confirmed is set before
        /// FinishInteraction runs, so the requester reads the choice.
        /// </summary>
        private void Finish(bool confirmed)
        {
            ((IConfirmation)ViewModel.Notification).Confirmed = confirmed;
            ViewModel.FinishInteraction?.Invoke();
        }
    }
}
