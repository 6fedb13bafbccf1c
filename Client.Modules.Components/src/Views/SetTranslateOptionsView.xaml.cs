/*
 * A translation options window whose Start button passes its view model to the view model's
 * ToTranslateAction. When CacheService reports a translation already running, it shows an info
 * message instead.
 */
using Client.Base.ModelBase;
using Client.Common;
using Client.Controls.Base;
using Client.Modules.Components.ViewModels;
using Client.Service.StaticService;
using Core.ClientService.DataContract;
using System.Windows;

namespace Client.Modules.Components.Views
{
    /// <summary>
    /// SetTranslateOptionsView.xaml 的交互逻辑
    /// </summary>
    public partial class SetTranslateOptionsView : Window
    {
        public SetTranslateOptionsView()
        {
            InitializeComponent();
            Client.Controls.Controls.CloseWindowHelper.CloseOnIsClose(this);
        }

        private void Start_Click(object sender, RoutedEventArgs e)
        {
            SetTranslateOptionsViewModel vm = this.DataContext as SetTranslateOptionsViewModel;
            // With a DataContext of another type, the click does nothing.
            if (vm != null)
            {

                if (CacheService.Current.IsTranslating)
                {
                    RequestViewHelper.Info(LangHelper.Language.StringMsg_Translating);
                    return;
                }
                // The null-conditional call skips starting when no action is assigned.
                vm.ToTranslateAction?.Invoke(vm);
            }

        }
    }
}
