/*
 * Builds the signed-in user's floating window and runs its jobs. The constructor binds the view
 * model, gives the user the default menus when they have none, and fills the tray menu so each
 * item calls RunMenu with its tag. It also opens a separate notices window and registers receivers
 * that the view model's messages update. The "filestranslate" tag leads to Translate_Click, which
 * checks and sets the shared CacheService.Current translation state, prepares a single or batch
 * job and passes it to Translate, which shows this window and reports uncaught errors.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Media;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Client.Common.Base;
using Client.Common.ViewModel;
using Client.Controls.Base;
using Client.EntityModels.Menu;
using Client.EntityModels.SimpleEntityModels;
using Client.MapModels;
using Client.Modules.Components.LocalHelper;
using Client.Modules.Components.Models;
using Client.Modules.Components.ViewModels;
using Client.Modules.Components.Views;
using Client.Modules.LoginV2.ViewModels;
using Client.Modules.LoginV2.Views;
using Client.Service.StaticService;
using Client.Service.WcfService;
using Core.Model;

namespace Client.Wpf.Shell.Views
{
    /// <summary>
    /// The floating window of the signed-in user: the document translation of
    /// TranslateCircleViewModel, and the tray icon whose menu starts the client's other jobs
    /// (the user's menus, table "MenuInfos"). Hiding it (the tray icon's left click) keeps both.
    /// </summary>
    public partial class FloatWindow : Window
    {
        /// <summary>
        /// The menus a user starts with.
        /// </summary>
        private static readonly string[] DefaultMenus = { "memoriesandfiles", "texttranslate", "filestranslate", "converter", "langsetting", "password", "chat", "settings", "about" };

        /// <summary>
        /// Serves as the DataContext and as the owner of every message receiver registered below.
        /// </summary>
        private readonly TranslateCircleViewModel viewModel = new TranslateCircleViewModel();

        /// <summary>
        /// The notices of translated files, at the bottom right of the screen.
        /// </summary>
        private readonly BottomRightCanvas notices = new BottomRightCanvas();

        public FloatWindow()
        {
            InitializeComponent();
            DataContext = viewModel;
            // Starts 200 px left of the work area's right edge and 100 px below its top.
            Left = SystemParameters.WorkArea.Right - 200;
            Top = SystemParameters.WorkArea.Top + 100;
            Loaded += (sender, e) => viewModel.LoadedAction();

            // The tooltip text comes from a language key built from the domain type:
            // "StringLabel_", then the DomainType value, then "Version".
            notify.Text = ("StringLabel_" + CacheService.Current.DomainType + "Version").ToAllMatchLangString();
            var service = new LocalClientService();
            // Defaults are written only when the user has no menu tags; the list below reads the
            // tags again, so it sees this write.
            if (!service.GetCurrentMenuTags().Any())
            {
                // The fingerprint edition also sets up its fingerprint server.
                var menus = CacheService.Current.IsOffVersion && CacheService.Current.OffType == OffType.Finger ? DefaultMenus.Concat(new[] { "fingerset" }) : DefaultMenus;
                // Rows are keyed by the lower-cased user name, so names differing only in case
                // share one menu set: nine tags, or ten with "fingerset".
                STSHelper.SetRow("MenuInfos", CacheService.Current.User.UserName.ToLower(), menus.Select(tag => new MenuInfo { Tag = tag }).ToList());
            }
            // "Logout" and "Exit" always come last, after the user's own tags; each item's command
            // captures its own tag for RunMenu.
            notify.NotifyMenuItems = new ObservableCollection<MenuInfoVModel>(service.GetCurrentMenuTags().Concat(new[] { "Logout", "Exit" })
                .Select(tag => new MenuInfoVModel { Tag = tag, Header = LocalHelper.GetMenuHeaderWithTag(tag), ActionCommand = new RelayCommand(() => RunMenu(tag)) }));

            // The notices window is shown at once and kept in no field: borderless, transparent,
            // topmost, 320 px wide, the full work-area height at its right edge.
            new Window
            {
                Content = notices,
                WindowStyle = WindowStyle.None,
                AllowsTransparency = true,
                Background = null,
                Topmost = true,
                ShowInTaskbar = false,
                Width = 320,
                Left = SystemParameters.WorkArea.Right - 320,
                Top = SystemParameters.WorkArea.Top,
                Height = SystemParameters.WorkArea.Height,
            }.Show();

            // A toggle: a visible window becomes Hidden, any other state becomes Visible.
            MessageReceiver.MessageReceive(viewModel, "ShowOrHideFloatWindow", arg => Visibility = IsVisible ? Visibility.Hidden : Visibility.Visible);
            MessageReceiver.MessageReceive(viewModel, "UpdateTranslateStatus", arg =>
            {
                // The argument must be a bool, or the cast throws; true shows the progress bar.
                progress.Visibility = (bool)arg ? Visibility.Visible : Visibility.Collapsed;
                // False also collapses the batch list, which otherwise stays visible for as long
                // as the batch runs.
                if (!(bool)arg)
                {
                    batchList.Visibility = Visibility.Collapsed;
                }
            });
            // Both this message and "ShowSplitTranslated" add their string as one notice.
            MessageReceiver.MessageReceive(viewModel, "UpdateTranslateFileName", arg => notices.AddToCanvas((string)arg));
            MessageReceiver.MessageReceive(viewModel, "ShowSplitTranslated", arg => notices.AddToCanvas((string)arg));
            MessageReceiver.MessageReceive(viewModel, "PlaySound", arg => SystemSounds.Asterisk.Play());
        }

        /// <summary>
        /// Matches the default tags, "fingerset", "Logout" and "Exit"; any other tag does nothing.
        /// </summary>
        private void RunMenu(string tag)
        {
            switch (tag)
            {
                case "memoriesandfiles":
                    MessageBase.NotifyObject("ShowMemoriesAndFiles", true);
                    break;
                case "texttranslate":
                    // Closing the text window only hides it, so the one made first is shown again.
                    var textWindow = Application.Current.Windows.OfType<TextTranslateView>().FirstOrDefault() ?? new TextTranslateView();
                    // Restores a minimized or hidden window and puts it back in the taskbar before
                    // bringing it to the front.
                    textWindow.ShowInTaskbar = true;
                    textWindow.WindowState = WindowState.Normal;
                    textWindow.Show();
                    textWindow.Activate();
                    break;
                case "filestranslate":
                    // The handler never reads its sender or event arguments, so null is passed for
                    // both.
                    Translate_Click(null, null);
                    break;
                case "converter":
                    LocalHelper.ShowConverterView();
                    break;
                case "langsetting":
                    // The handler passed here notifies "UpdateLangMenus"; it is absent from the
                    // password and about windows.
                    RequestViewHelper.ShowView(new ShowViewModel { ViewType = ViewType.SizeableView, DataContext = new SetLangViewModel(), WindowTitle = LangHelper.Language.StringMenu_langsetting },
                        new SetLang(), obj => MessageBase.Notify("UpdateLangMenus"), null);
                    break;
                case "password":
                    RequestViewHelper.ShowView(new ShowViewModel { ViewType = ViewType.SizeableView, DataContext = new PasswordViewModel(), WindowTitle = LangHelper.Language.StringMenu_password },
                        new Password(), null, null);
                    break;
                case "chat":
                    // The callback shows the chat address error message.
                    new LocalClientService().HandleChatAddress(() => RequestViewHelper.Info(LangHelper.Language.StringError_ChatAddressError));
                    break;
                case "settings":
                    LocalHelper.ShowLocalSet(LocalHelper.LocalSetType.Basic);
                    break;
                case "about":
                    RequestViewHelper.ShowView(new ShowViewModel { ViewType = ViewType.SizeableView, DataContext = new AboutTELBEZOViewModel(), WindowTitle = LangHelper.Language.StringMenu_about },
                        new AboutTELBEZO(), null, null);
                    break;
                case "fingerset":
                    // Unlike the other views, this one gets no DataContext here.
                    RequestViewHelper.ShowView(new ShowViewModel { ViewType = ViewType.SizeableView, WindowTitle = LangHelper.Language.StringMenu_fingerset },
                        new FingerSetView(), null, null);
                    break;
                case "Logout":
                    // App's HandleRestart receiver starts a new process of the program and shuts
                    // this one down.
                    MessageBase.Notify("HandleRestart");
                    break;
                case "Exit":
                    // Exit only notifies; by App's comment, the tray icon's receiver of this
                    // message ends the process.
                    MessageBase.Notify("DisposeNotify");
                    break;
            }
        }

        /// <summary>
        /// Translates the files picked from the user's source language into the target one, into
        /// the folder of the local key "TranslatePath": one file alone, with the output its options
        /// window sets (SetTranslateOptionsView), several as a batch listed in batchList.
        /// </summary>
        private void Translate_Click(object sender, RoutedEventArgs e)
        {
            // Only one translation runs at a time; a second start just shows the translating
            // message.
            if (CacheService.Current.IsTranslating)
            {
                RequestViewHelper.Info(LangHelper.Language.StringMsg_Translating);
                return;
            }
            var files = LocalHelper.OpenDirSelectFiles();
            // A cancelled or empty pick returns before any state changes.
            if (files == null || !files.Any())
            {
                return;
            }
            // First throws when no flag is marked as source or target, and Enum.Parse throws when
            // LangCode is not a LanguageType name; both happen outside Translate's try.
            var source = (LanguageType)Enum.Parse(typeof(LanguageType), CacheService.Current.Flags.First(f => f.IsSourceLang).LangCode);
            var target = (LanguageType)Enum.Parse(typeof(LanguageType), CacheService.Current.Flags.First(f => f.IsTargetLang).LangCode);
            // Read once here; the single-file callback uses this value even though it runs later.
            var dir = LocalClientService.GetDicStrsTableData("TranslatePath");
            if (files.Count == 1)
            {
                // Start closes the options window as confirmed, which then starts the translation.
                LocalHelper.ShowSingleTranslateOptionsView(new TranslateModel { SourcePath = files[0] }, options =>
                {
                    // The output type is matched by name; when no name matches, type keeps the
                    // enum's default value.
                    Enum.TryParse(options.TranslateModel.OutputType.ToString(), out TgtFileTypeForPdfOrImage type);
                    CacheService.Current.TranslateSelectFileType = type;
                    Translate(() => viewModel.HandleTransAction(files[0], dir, source, target));
                }, null, options => options.IsClose = true);
                return;
            }
            // Each list row starts as just one picked path.
            batchList.DataContext = new ObservableCollection<LocalTransModel>(files.Select(f => new LocalTransModel { FilePath = f }));
            batchList.Visibility = Visibility.Visible;
            // Batch state is reset before the start: index 0 and no failed files. Only files[0] is
            // passed on, with true for batch mode, while BatchFiles holds the whole list.
            viewModel.BatchFiles = files.ToArray();
            viewModel.BatchIndex = 0;
            viewModel.FailedBatchFiles = new List<string>();
            CacheService.Current.IsBatchTranslate = true;
            Translate(() => viewModel.HandleTransAction(files[0], dir, source, target, true));
        }

        /// <summary>
        /// Runs the translation in this window; an error it does not report itself is shown.
        /// </summary>
        private async void Translate(Func<Task> translation)
        {
            // Shows the window even when the tray had hidden it, so the progress is visible.
            Show();
            try
            {
                // The method is async void, so this catch is the only place an error from the job
                // is handled; the user sees only its message.
                await translation();
            }
            catch (Exception ex)
            {
                RequestViewHelper.Info(ex.Message);
            }
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            // The empty string is the message's argument.
            MessageBase.Notify("CancelTranslate", "");
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Lets the borderless window be dragged with the left mouse button.
            DragMove();
        }

        private void Water_MouseEnter(object sender, MouseEventArgs e)
        {
            // Hovering over the water control opens its menu, and leaving closes it.
            water.HandleMenuOver();
        }

        private void Water_MouseLeave(object sender, MouseEventArgs e)
        {
            water.HandleMenuLeave();
        }
    }
}
