using System;
using System.Reactive.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace Client.Modules.Components.Views
{
    /// <summary>
    /// FindAndReplace.xaml 的交互逻辑
    /// </summary>
    public partial class FindAndReplace : UserControl
    {
        /// <summary>
        /// Handle to the Find Next click subscription, disposed when the control unloads.
        /// </summary>
        private IDisposable nextClickChanged;

        /// <summary>
        /// Handle to the Replace and Replace All click subscription, disposed when the control
        /// unloads.
        /// </summary>
        private IDisposable replaceClickChanged;

        /// <summary>
        /// Handle to the replace-text subscription, disposed when the control unloads.
        /// </summary>
        private IDisposable replaceTextChanged;

        public FindAndReplace()
        {
            InitializeComponent();
            Loaded += FindReplace_Loaded;
            Unloaded += FindReplace_UnLoaded;
            // The window closed without confirming: the boxes are emptied, as the cache was.
            Client.Common.Base.MessageReceiver.MessageReceive(this, "ClearReplace", Arg =>
            {
                searchTB.Text = ReplaceText.Text = string.Empty;
            });
        }

        /// <summary>
        /// Find Next writes the search text into the shared cache before it notifies
        /// "NextFindVirtual", so the listener always reads the current box text.
        /// </summary>
        private void FindReplace_Loaded(object sender, RoutedEventArgs e)
        {
            //每次按钮点击前，将缓存清空，确保每次触发都会进入FindText的setter赋值
            nextClickChanged = Observable.FromEventPattern<RoutedEventArgs>(nextBtn, "Click")
                    .Select(pattern => (this.nextBtn.IsPressed))
                    .Throttle(TimeSpan.FromMilliseconds(0))
                    .ObserveOn(SynchronizationContext.Current)
                    .Subscribe(T =>
                    {
                        // This is set on every click, even when the text is unchanged, so each
                        // click re-enters the FindText setter.
                        Client.Service.StaticService.CacheService.Current.FindText = this.searchTB.Text;
                        Client.Common.Base.MessageBase.Notify("NextFindVirtual", "");
                    });

            //替换、全部替换：同样先写入查找文本
            replaceClickChanged = Observable.FromEventPattern<RoutedEventArgs>(replaceBtn, "Click").Select(pattern => "")
                    .Merge(Observable.FromEventPattern<RoutedEventArgs>(replaceAllBtn, "Click").Select(pattern => "All"))
                    .ObserveOn(SynchronizationContext.Current)
                    .Subscribe(T =>
                    {
                        Client.Service.StaticService.CacheService.Current.FindText = this.searchTB.Text;
                        Client.Common.Base.MessageBase.Notify("ReplaceVirtual", T);
                    });

            //替换文本改变后，采样至全局变量
            replaceTextChanged = Observable.FromEventPattern<TextChangedEventArgs>(ReplaceText, "TextChanged")
                    .Select(pattern => ReplaceText.Text)
                    .Throttle(TimeSpan.FromMilliseconds(0))
                    .DistinctUntilChanged()
                    .ObserveOn(SynchronizationContext.Current)
                    .Subscribe(T =>
                    {
                        // DistinctUntilChanged skips a write when the text is the same as the last
                        // value.
                        Client.Service.StaticService.CacheService.Current.ReplaceText = ReplaceText.Text;
                    });

        }

        /// <summary>
        /// Cancel closes the popup unconfirmed, so its callback clears the find and replace text.
        /// </summary>
        private void CacelBtn_Click(object sender, RoutedEventArgs e)
        {
            Window.GetWindow(this)?.Close();
        }

        /// <summary>
        /// 窗体卸载，关闭监听
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FindReplace_UnLoaded(object sender, RoutedEventArgs e)
        {
            nextClickChanged?.Dispose();
            replaceClickChanged?.Dispose();
            replaceTextChanged?.Dispose();
        }
    }
}
