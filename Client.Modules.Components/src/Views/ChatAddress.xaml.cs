/*
 * Binds a chat-address view to its ChatAddressViewModel while the view is loaded. On Loaded it
 * marks the view model ready and watches its CantRefrensh property. Whenever that property turns
 * true, a once-a-second countdown runs on Counter and then sets it back to false. The public
 * methods bring the window forward and focus one of the two address boxes, or clear any text
 * selection in them.
 */
using Client.Modules.Components.ViewModels;
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows;
using System.Windows.Controls;

namespace Client.Modules.Components.Views
{
    /// <summary>
    /// ChatAddress.xaml 的交互逻辑
    /// </summary>
    public partial class ChatAddress : UserControl
    {
        public ChatAddress()
        {
            InitializeComponent();
            this.Loaded += LiveChat_Loaded;
            this.Unloaded += LiveChat_Unloaded;
        }
        /// <summary>
        /// Holds the running countdown subscription. It is disposed when the countdown reaches zero
        /// or when the view unloads.
        /// </summary>
        IDisposable counter = null;
        IDisposable refreshChanged = null;
        /// <summary>
        /// Unloading disposes the watch on CantRefrensh and any running countdown, and clears
        /// IsLoadedReady. The cast assumes the DataContext is a ChatAddressViewModel.
        /// </summary>
        private void LiveChat_Unloaded(object sender, RoutedEventArgs e)
        {
            refreshChanged?.Dispose();
            counter?.Dispose();
            var ViewModel = this.DataContext as ChatAddressViewModel;
            ViewModel.IsLoadedReady = false;
        }

        private void LiveChat_Loaded(object sender, RoutedEventArgs e)
        {
            var ViewModel = this.DataContext as ChatAddressViewModel;
            // Like Unloaded, this assumes the DataContext is a ChatAddressViewModel; any other
            // DataContext gives null here.
            ViewModel.IsLoadedReady = true;
            // Kept until Unloaded, so a view loaded again watches the view model once.
            refreshChanged = Observable.FromEventPattern<System.ComponentModel.PropertyChangedEventArgs>(ViewModel, "PropertyChanged")
                .Where(a => a.EventArgs.PropertyName == "CantRefrensh")
                .Select(_ => ViewModel.CantRefrensh)
                .Throttle(TimeSpan.FromSeconds(0))
                .DistinctUntilChanged().ObserveOn(Application.Current.Dispatcher).Subscribe(t =>
                {
                    // Only a change to true starts a countdown. DistinctUntilChanged drops
                    // repeated trues, so a countdown already running is not doubled.
                    if (t)
                    {

                        ViewModel.Counter = 10;
                        // Counter starts at 10 and drops by one each second. The tick that finds 0
                        // ends the countdown, so CantRefrensh is cleared about 11 seconds after it
                        // was set.
                        counter = Observable.Interval(TimeSpan.FromSeconds(1)).Subscribe(T =>
                        {
                            if (ViewModel.Counter == 0)
                            {
                                // Setting false passes DistinctUntilChanged, so the next change to
                                // true can start a new countdown.
                                ViewModel.CantRefrensh = false;
                                counter.Dispose();
                            }
                            else
                            {
                                ViewModel.Counter--;
                            }

                        });
                    }
                });
        }

        public void OverOnMyUrl()
        {
            // The host window is activated first so that the focus call lands in an active window.
            Window.GetWindow(this).Activate();
            myTB.Focus();
        }

        public void OverOnYourUrl()
        {
            Window.GetWindow(this).Activate();
            yourTB.Focus();
        }

        public void UnSelected()
        {
            // Select(0, 0) is only called when something is selected. It removes the highlight and
            // puts the caret at the start of the text.
            if (myTB.SelectedText != null && myTB.SelectedText.Length != 0)
            {
                myTB.Select(0, 0);//取消文本框的所有选中状态
            }
            if (yourTB.SelectedText != null && yourTB.SelectedText.Length != 0)
            {
                yourTB.Select(0, 0);//取消文本框的所有选中状态
            }
        }
    }
}
