/*
 * Code-behind for a login panel that focuses the user name box shortly after it loads and selects
 * the whole password on focus. Its buttons minimize the host window or end the process, and a
 * picked saved entry is copied into the user name box. A menu is shown only when the cached domain
 * type is "Pro". A companion behavior keeps a TextBox and a ComboBox of LocalEventModel entries in
 * step, writing the selected entry's Info into the box and dropping a selection that no longer
 * matches the typed text.
 */
using System;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;



using Client.EntityModels.Login;
using Client.Modules.Components.ViewModels;
using Core.ClientService.Model;
using Client.Common.Base;
using Client.Common.ViewModel;
using MessageBox = System.Windows.MessageBox;
using System.Windows.Interactivity;
using Client.Controls.Controls;

namespace Client.Modules.Components.Views
{
    /// <summary>
    /// LoginRightView.xaml 的交互逻辑
    /// </summary>
    public partial class LoginRightView : System.Windows.Controls.Grid
    {
        /// <summary>
        /// A ViewModelBase of the view's own, not the DataContext; its only use here is
        /// UnLoadedAction when the view unloads.
        /// </summary>
        ViewModelBase Base = new ViewModelBase();
        public  LoginRightView()
        {
            this.InitializeComponent();

            Loaded += LoginRightView_Loaded;
            Unloaded += LoginRightView_Unloaded;

        }

        private void LoginRightView_Unloaded(object sender, RoutedEventArgs e)
        {
            Base.UnLoadedAction();
        }

        private void LoginRightView_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void LoginRightView_Loaded1(object sender, RoutedEventArgs e)
        {
        }

        private void UserName_LostFocus(object sender, RoutedEventArgs e)
        {
        }

        private void button_Click(object sender, RoutedEventArgs e)
        {
            // Window.GetWindow finds the window hosting this grid, so the button minimizes
            // whichever window the panel sits in.
            Window.GetWindow(this).WindowState = WindowState.Minimized;
        }

        private void pass_GotFocus(object sender, RoutedEventArgs e)
        {
            (sender as PasswordBox).SelectAll();
        }
        /// <summary>
        /// Set when the user name box loads; Lgincb_SelectionChanged reads it, so that box must
        /// have loaded before the combo's selection changes.
        /// </summary>
        System.Windows.Controls.TextBox tbUser;
        private void UserName_Loaded(object sender, RoutedEventArgs e)
        {
            tbUser = sender as System.Windows.Controls.TextBox;
            // Focus is delayed through DelayAction (argument 0.5) and then queued at Loaded
            // dispatcher priority, so it runs after the window's pending render work instead of
            // during the box's own load.
            Client.Common.Base.PrismAsyncHelper.DelayAction(() =>
            {
                Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Loaded, new Action(() =>{
                Keyboard.Focus(tbUser);
                tbUser.Focus();
                // Puts the caret after any prefilled name, e.g. "admin" gives SelectionStart 5, so
                // typing appends rather than replaces.
                tbUser.SelectionStart = tbUser.Text.Length;
                }));
            },0.5);
        }

        private void Window_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        private void PB1_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void UserName_GotFocus(object sender, RoutedEventArgs e)
        {

        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            // Ends the process at once with the current exit code, without going through normal
            // window closing.
            System.Environment.Exit(System.Environment.ExitCode);
        }

        private void Lgincb_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb.SelectedItem!=null)
            {
                // The chained assignment writes the entry's Info to both the combo text and the
                // user name box.
                cb.Text = tbUser.Text = (cb.SelectedItem as LocalEventModel).Info;
            }
        }


        /// <summary>
        /// 弹出登录选择菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Menu_Loaded(object sender, RoutedEventArgs e)
        {
            // Only makes the menu visible; for any other domain type it keeps the visibility set
            // in XAML.
            if (Client.Service.StaticService.CacheService.Current.DomainType == "Pro")
                (sender as FrameworkElement).Visibility = Visibility.Visible;
        }

    }

    /// <summary>
    /// Attached to a TextBox; the ComboBox must be set before attaching, because events are hooked
    /// only once in OnAttached.
    /// </summary>
    public class TextToChangeComboBoxBehavior : Behavior<TextBox>
    {
        public static readonly DependencyProperty ComboBoxProperty = DependencyProperty.Register(
          "ComboBox",
          typeof(ComboBox),
          typeof(TextToChangeComboBoxBehavior),
          new PropertyMetadata(default(ComboBox)));

        /// <summary>
        /// 依赖绑定空间属性
        /// </summary>
        public ComboBox ComboBox
        {
            get { return (ComboBox)GetValue(ComboBoxProperty); }
            set { SetValue(ComboBoxProperty, value); }
        }
        protected override void OnAttached()
        {
            base.OnAttached();
            if (ComboBox != null)
            {
                ComboBox.SelectionChanged += ComboBox_SelectionChanged;
                ComboBox.DropDownOpened += ComboBox_DropDownOpened;
            }

        }

        private void ComboBox_DropDownOpened(object sender, EventArgs e)
        {
            // Example: the selected entry's Info is "alice" but the box now holds "bob", so the
            // selection is cleared and picking "alice" again raises SelectionChanged.
            if (ComboBox.SelectedItem != null && AssociatedObject.Text != (ComboBox.SelectedItem as LocalEventModel).Info)
                ComboBox.SelectedItem = null;
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing the selection in the drop-down handler raises SelectionChanged with no
            // item, which must not overwrite the text.
            if (ComboBox.SelectedItem == null)
                return;
            AssociatedObject.Focus();
            AssociatedObject.Text = (ComboBox.SelectedItem as LocalEventModel).Info;
            // Caret goes to the end of the copied text, e.g. "alice" gives 5.
            AssociatedObject.SelectionStart = AssociatedObject.Text.Length;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            // Unhooks the same two handlers so the ComboBox holds no reference to this behavior
            // after detaching.
            if (ComboBox != null)
            {
                ComboBox.SelectionChanged -= ComboBox_SelectionChanged;
                ComboBox.DropDownOpened -= ComboBox_DropDownOpened;
            }
        }
    }
}
