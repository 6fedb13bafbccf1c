/*
 * Window that lists memory libraries in a tree and the file sentence pairs of the chosen one. On
 * load it subscribes to messages from its view model: AdjustMinWidth sets MinWidth, Restart closes
 * the window, UpdateLangMenus calls UpdateMenus, and ToFileLine scrolls to a pair and selects it.
 * Named template parts such as the pairs panel are captured from their own Loaded events so these
 * handlers can reach them. Closing runs the view model's UnLoadedAction and clears DataContext;
 * the title bar drags or maximizes, and a toggle collapses or restores the left pane.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using Client.Common.ViewModel;
using Client.Modules.Components.ViewModels;
using System.ComponentModel;
using Client.Common.Base;
using Client.MapModels;

namespace Client.Modules.Components.Views
{
    /// <summary>
    /// MemoriesAndFiles.xaml 的交互逻辑
    /// </summary>  
    public partial class MemoriesAndFiles : Window
    {
      
        //产品选择菜单
        private Grid Op;
        //帮助菜单
        private Grid More;
        //历史文件句对列表
        private VirtualizingStackPanel FileItemsPanel;
        /// <summary>
        /// Width of the left pane when it was last collapsed; zero means it was never collapsed, so
        /// checking the toggle before any uncheck leaves the pane alone.
        /// </summary>
        double tmpleftwidth = 0;
        public MemoriesAndFiles()
        {
            this.InitializeComponent();
            Loaded += MemoriesAndFiles_Loaded;
            Unloaded += MemoriesAndFiles_Unloaded;
            this.Closing += MemoriesAndFiles_Closing;
        }
        void MemoriesAndFiles_Closing(object sender, CancelEventArgs e)
        {
            var model = DataContext as MemoriesAndFilesViewModel;
            if (model != null)
                model.UnLoadedAction();
            // Cleared after UnLoadedAction so the window's bindings no longer point at the view
            // model.
            DataContext = null;
        }
        private void MemoriesAndFiles_Unloaded(object sender, RoutedEventArgs e)
        {
        }

        private void MemoriesAndFiles_Loaded(object sender, RoutedEventArgs e)
        {
            // Subscriptions are keyed to the view model held in DataContext when the window loads.
            var viewmodel = this.DataContext as MemoriesAndFilesViewModel;
            MessageReceiver.MessageReceive(viewmodel, "AdjustMinWidth", Arg =>
            {
                // The argument is parsed from its string form, so a value such as 800 or "800"
                // both set MinWidth to 800.
                this.MinWidth = double.Parse(Arg.ToString());
            });
            MessageReceiver.MessageReceive(viewmodel, "Restart", Arg =>
            {
                this.Close();
            });
            MessageReceiver.MessageReceive(viewmodel, "UpdateLangMenus", Arg =>
            {
                UpdateMenus();
            });
            MessageReceiver.MessageReceive(viewmodel, "ToFileLine", Arg =>
            {
                // The line is 0-based; one outside the shown pairs is left alone.
                var line = int.Parse(Arg.ToString());
                var list = ItemsControl.GetItemsOwner(FileItemsPanel) as ListBox;
                if (list != null && line >= 0 && line < list.Items.Count)
                {
                    // Scrolled into view before selecting, so the selected pair is visible in the
                    // virtualized list.
                    FileItemsPanel.BringIndexIntoViewPublic(line);
                    list.SelectedIndex = line;
                }
            });
        }

        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A double click toggles between maximized and normal; a single press drags the
            // window.
            if (e.ClickCount == 2)
                this.WindowState = (this.WindowState == System.Windows.WindowState.Maximized) ? System.Windows.WindowState.Normal : System.Windows.WindowState.Maximized;
            else
                this.DragMove();
        }
        /// <summary>
        /// 展开关闭菜单
        /// </summary>
        public void HandleMenuExpand()
        {
            var ViewModel = this.DataContext as MemoriesAndFilesViewModel;
            // The memory menu is handled first; the file menu is toggled only when the memory menu
            // is not expanded, and with neither expanded nothing happens.
            if (ViewModel.IsExpand1)
                ViewModel.HandleChangeMemoryMenu();
            else if (ViewModel.IsExpand2)
                ViewModel.HandleChangeFileMenu();

        }

        private void calDateTo_SelectedDatesChanged(object sender, SelectionChangedEventArgs e)
        {
        }
        private void calDateFrom_SelectedDatesChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        private void TitleGrid_Loaded(object sender, RoutedEventArgs e)
        {
            var grid = sender as Grid;
            if (grid != null && grid.Tag != null)
            {
                // Shown only when the Tag matches the cached domain type, e.g. Tag "Pro" with
                // DomainType "Pro" is visible and any other pair is collapsed.
                grid.Visibility = Client.Service.StaticService.CacheService.Current.DomainType.ToString() == grid.Tag.ToString() ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        #region 菜单管理
        private void menuBR_Loaded(object sender, RoutedEventArgs e)
        {
            UpdateMenus();
        }

        private void UpdateMenus()
        {
        }
        #endregion

        #region
        private void krlogo_Loaded(object sender, RoutedEventArgs e)
        {
        }
        #endregion

        private void cnlogos_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void TextBlock_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void More_Loaded(object sender, RoutedEventArgs e)
        {
            More = (sender as Grid);
        }
        private void ToggleButton_Checked(object sender, RoutedEventArgs e)
        {
            // The pane is restored only after it has been collapsed once.
            if (tmpleftwidth != 0)
                rootleft.Visibility = Visibility.Visible;
        }
        private void ToggleButton_Unchecked(object sender, RoutedEventArgs e)
        {
            // Width is read before collapsing, since ActualWidth of a collapsed element becomes 0.
            tmpleftwidth = rootleft.ActualWidth;
            rootleft.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// A memory library or language pair picked in the tree shows its pairs; the tree losing
        /// its selection (as it is rebuilt) changes nothing.
        /// </summary>
        private void TreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (e.NewValue != null)
                (DataContext as MemoriesAndFilesViewModel)?.MemoryMenuChnagedCommand.Execute(e.NewValue);
        }

        private void Op_Loaded(object sender, RoutedEventArgs e)
        {
            Op = (sender as Grid);
        }

        private void FileItemsPanel_Loaded(object sender, RoutedEventArgs e)
        {
            FileItemsPanel = (sender as VirtualizingStackPanel);
        }

    }


}
