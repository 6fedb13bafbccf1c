/*
 * Shows the application's modal dialogs: two Confirm overloads, Info, Info2 and ShowView over a
 * caller-given view. Confirm, Info and Info2 open their window with ShowDialog inside
 * Dispatcher.Invoke, and ShowView calls ShowDialog directly; each returns once the window closes.
 * In Confirm, Info and ShowView, a Closed handler that removes itself picks the ensure or cancel
 * callback from the view model's IsClose flag. The Loaded and Unloaded handlers link the dialogs
 * to the lock timers: opening clears LockInfo.IsLockApp and closing sends UpdateLockStatus, which
 * the lock helper turns back into true.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Client.Common.Base;
using Client.Controls.Controls.RequestWindow;
using Client.Controls.View;
using Client.Controls.ViewModel;
using Client.Service.StaticService;
using Microsoft.Win32;
using MessageBox = System.Windows.MessageBox;
using LockHelper = Client.Base.ModelBase.LockHelper;

namespace Client.Controls.Base
{
    /// <summary>
    /// Chooses the dialog's button labels and whether the view model is marked custom.
    /// </summary>
    public enum ConfirmType
    {
        /// <summary>
        /// Uses the ensure and cancel labels; this is the only type with IsCustom false.
        /// </summary>
        Normal,
        /// <summary>
        /// Puts the logout label on OK and the quit label on cancel.
        /// </summary>
        Logout,
        /// <summary>
        /// Marked custom but keeps the plain ensure and cancel labels.
        /// </summary>
        Remaind,
        /// <summary>
        /// In the Action overload this puts the logout label on OK and the exit label on cancel;
        /// the Action&lt;MessageViewModel&gt; overload has no Lock case and shows continue and
        /// cancel.
        /// </summary>
        Lock
    }
    public class RequestViewHelper
    {
        public RequestViewHelper()
        {

        }

        /// <summary>
        /// Dispatcher.Invoke is synchronous and ShowDialog blocks, so the caller waits until the
        /// user closes the dialog and the chosen callback, which runs on the UI thread, has
        /// returned.
        /// </summary>
        public static void Confirm(string Message, Action EnsureAction, Action CancelAction = null, ConfirmType ConfirmType = ConfirmType.Normal)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                bool IsCustom = ConfirmType != ConfirmType.Normal ? true : false;
                // Default labels: non-custom gets ensure, Logout gets the logout label, and every
                // other custom type gets continue, which the branches below may override.
                var OkContent = 
                !IsCustom ? LangHelper.Language.StringMsg_Ensure : ConfirmType == ConfirmType.Logout ? LangHelper.Language.StringMenu_Logout : LangHelper.Language.StringMsg_Continue;
                var CancelContent = ConfirmType == ConfirmType.Logout ? LangHelper.Language.StringMsg_Quit : LangHelper.Language.StringMsg_Cancel;
                if (ConfirmType== ConfirmType.Remaind)
                {
                      OkContent = LangHelper.Language.StringMsg_Ensure; 
                      CancelContent = LangHelper.Language.StringMsg_Cancel;
                   
                }
                else if (ConfirmType == ConfirmType.Lock)
                {
                    OkContent = LangHelper.Language.StringMenu_Logout;
                    CancelContent = LangHelper.Language.StringMenu_Exit;
                }
                var datacontext = new MessageViewModel() { Title = LangHelper.Language.StringMsg_Tip, Message = Message, IsCustom = IsCustom, OkContent = OkContent, CancelContent = CancelContent, ConfirmType = ConfirmType};
                if (CacheService.Current.IsCustom)
                {
                    // Swaps the brand names for the custom ones. "TELBEZO" is replaced after the long
                    // name, so a CustomName that contains "TELBEZO" is rewritten too.
                    datacontext.Message = datacontext.Message.Replace("云译通", CacheService.Current.CustomName).Replace("TELBEZO", CacheService.Current.CustomNameShort);
                }
                var window = new NewConfirmView() { DataContext = datacontext };

                // In the off MagicTrans version with a lock time set, these handlers pause the
                // lock start timer while the dialog is shown and resume it on unload.
                window.Loaded += Window_Loaded;
                window.Unloaded += Window_Unloaded;
                window.Owner = Application.Current.MainWindow;
                // The handler is declared null first so the lambda can refer to itself and
                // unsubscribe on the first close.
                EventHandler closedHandler = null;
                closedHandler = (sender, e) =>
                {
                    window.Closed -= closedHandler;

                    // A false IsClose runs the cancel callback instead; either callback may be
                    // null, in which case nothing runs.
                    if (datacontext.IsClose)
                    {
                        EnsureAction?.Invoke();
                    }
                    else
                    {
                        CancelAction?.Invoke();
                    }
                };
                window.Closed += closedHandler;
                window.ShowDialog();
            });
        }

        /// <summary>
        /// Same flow as the other overload, but both callbacks receive the view model so they can
        /// read what the dialog left in it.
        /// </summary>
        public static void Confirm(string Message, Action<MessageViewModel> EnsureAction, Action<MessageViewModel> CancelAction = null, ConfirmType ConfirmType = ConfirmType.Normal)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                bool IsCustom = ConfirmType != ConfirmType.Normal ? true : false;
                var OkContent =
                !IsCustom ? LangHelper.Language.StringMsg_Ensure : ConfirmType == ConfirmType.Logout ? LangHelper.Language.StringMenu_Logout : LangHelper.Language.StringMsg_Continue;
                var CancelContent = ConfirmType == ConfirmType.Logout ? LangHelper.Language.StringMsg_Quit : LangHelper.Language.StringMsg_Cancel;
                if (ConfirmType == ConfirmType.Remaind)
                {
                    OkContent = LangHelper.Language.StringMsg_Ensure;
                    CancelContent = LangHelper.Language.StringMsg_Cancel;

                }
                var datacontext = new MessageViewModel() { Title = LangHelper.Language.StringMsg_Tip, Message = Message, IsCustom = IsCustom, OkContent = OkContent, CancelContent = CancelContent, ConfirmType = ConfirmType };
                if (CacheService.Current.IsCustom)
                {
                    datacontext.Message = datacontext.Message.Replace("云译通", CacheService.Current.CustomName).Replace("TELBEZO", CacheService.Current.CustomNameShort);
                }
                var window = new NewConfirmView() { DataContext = datacontext };

                window.Loaded += Window_Loaded;
                window.Unloaded += Window_Unloaded;
                window.Owner = Application.Current.MainWindow;
                EventHandler closedHandler = null;
                closedHandler = (sender, e) =>
                {
                    window.Closed -= closedHandler;

                    if (datacontext.IsClose)
                    {
                        EnsureAction?.Invoke(datacontext);
                    }
                    else
                    {
                        CancelAction?.Invoke(datacontext);
                    }
                };
                window.Closed += closedHandler;
                window.ShowDialog();
            });
        }

        /// <summary>
        /// Sends UpdateLockStatus only in the off version of type MagicTrans with a positive lock
        /// time, the same conditions under which BeginStartObservable starts a timer; LockAppHelper
        /// turns it into IsLockApp = true.
        /// </summary>
        private static void Window_Unloaded(object sender, RoutedEventArgs e)
        {
            if(CacheService.Current.IsOffVersion && CacheService.Current.OffType == OffType.MagicTrans)
            {
                if(LockHelper.LockInfo.LockTimeinMinutes > 0)
                {
                    MessageBase.Notify("UpdateLockStatus");
                }
            }
        }

        /// <summary>
        /// Clearing IsLockApp makes LockAppHelper dispose the start timer after its 0.5 s throttle,
        /// so the start timer cannot lock while the dialog is open.
        /// </summary>
        private static void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (CacheService.Current.IsOffVersion && CacheService.Current.OffType == OffType.MagicTrans)
            {
                if (LockHelper.LockInfo.LockTimeinMinutes > 0)
                {
                    LockHelper.LockInfo.IsLockApp = false;
                }
            }
        }

        /// <summary>
        /// The checkbox shows only for MessageType.Hit; checkedAction and checkedValue are handed
        /// unchanged to the view model.
        /// </summary>
        public static void Info(string Message, Action ensureAction = null, Action cancelAction = null, MessageType MessageType = MessageType.Success, Action<bool> checkedAction = null, bool checkedValue = false)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                var datacontext = new EnsureViewModel { Title = LangHelper.Language.StringMsg_Tip, MessageType = MessageType, Message = Message, IsShowChecked = (MessageType == MessageType.Hit), CheckedAction = checkedAction, IsChecked = checkedValue };
                if (CacheService.Current.IsCustom)
                {
                    datacontext.Message = datacontext.Message.Replace("云译通", CacheService.Current.CustomName).Replace("TELBEZO", CacheService.Current.CustomNameShort);
                }
                var window = new NewMessageView() { DataContext = datacontext};
                window.Owner = Application.Current.MainWindow;
                window.Loaded += Window_Loaded;
                window.Unloaded += Window_Unloaded;
                EventHandler closedHandler = null;
                closedHandler = (sender, e) =>
                {
                    window.Closed -= closedHandler;

                    if (datacontext.IsClose)
                    {
                        ensureAction?.Invoke();
                    }
                    else
                    {
                        cancelAction?.Invoke();
                    }
                };
                window.Closed += closedHandler;
                window.ShowDialog();
            });
        }

        /// <summary>
        /// Owned by the given window instead of the main window and takes no callbacks; its Closed
        /// handler only detaches itself.
        /// </summary>
        public static void Info2(string Message, Window win)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                var datacontext = new EnsureViewModel { Title = LangHelper.Language.StringMsg_Tip, MessageType = MessageType.Success, Message = Message, IsShowChecked = false};
                if (CacheService.Current.IsCustom)
                {
                    datacontext.Message = datacontext.Message.Replace("云译通", CacheService.Current.CustomName).Replace("TELBEZO", CacheService.Current.CustomNameShort);
                }
                var window = new NewMessageView() { DataContext = datacontext };
                window.Owner = win;
                window.Loaded += Window_Loaded;
                window.Unloaded += Window_Unloaded;
                EventHandler closedHandler = null;
                closedHandler = (sender, e) =>
                {
                    window.Closed -= closedHandler;
                };
                window.Closed += closedHandler;
                window.ShowDialog();
            });
        }

        /// <summary>
        /// Runs on the calling thread without Dispatcher.Invoke, so callers need the UI thread for
        /// the MainWindow accesses. The style is read from the second merged dictionary, so at
        /// least two must be loaded.
        /// </summary>
        public static void ShowView(ShowViewModel Info, FrameworkElement Content, Action<object> Successed, Action<object> Canceled)
        {
            Style style = Application.Current.Resources.MergedDictionaries[1]["MessageWindowStyle"] as Style;
            var window = new View.RequestWindow() { Name = Info.ViewType.ToString(), Title = Info.WindowTitle };
            // WPF does not allow a window to own itself, hence the check before setting Owner.
            if (Application.Current.MainWindow != window)
            {
                window.Owner = Application.Current.MainWindow;
            }
            window.DataContext = Info.DataContext;
            window.Content = Content;
            window.WindowStyle = WindowStyle.None;
            window.Style = style;
            window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            window.Topmost = true;
            // Unlike Window_Loaded, this clears IsLockApp without checking the version or lock
            // time, then calls the view model's LoadedAction if there is one.
            RoutedEventHandler loadedHandler = (sender, e) =>
            {
                LockHelper.LockInfo.IsLockApp = false;
                Info.DataContext?.LoadedAction();
            };
            EventHandler closedHandler = null;
            closedHandler = (sender, e) =>
            {
                window.Loaded -= loadedHandler;

                window.Closed -= closedHandler;
                // With no view model, closing runs neither callback.
                if (Info.DataContext != null)
                {
                    if (Info.DataContext.IsClose)
                    {
                        Successed?.Invoke(Info.DataContext);
                    }
                    else
                    {
                        Canceled?.Invoke(Info.DataContext);
                    }
                }


            };
            window.Closed += closedHandler;

            window.Loaded += loadedHandler;
            // Unload goes through the shared handler, so closing restores IsLockApp under the same
            // conditions as the message dialogs.
            window.Unloaded += Window_Unloaded;
            // Each resize re-centres the window on the main window.
            window.SizeChanged += (sender, e) =>
            {
                // Example: a main window at Left 100 with width 800 and this window 400 wide gives
                // Left = 100 + (800 - 400) / 2 = 300; Top is worked out the same way.
                window.Left = Application.Current.MainWindow.Left + (Application.Current.MainWindow.ActualWidth - window.ActualWidth) / 2;
                window.Top = Application.Current.MainWindow.Top + (Application.Current.MainWindow.ActualHeight - window.ActualHeight) / 2;
            };
            window.ShowDialog();

        }
    }
}
