/*
 * View model for a text translation view. It holds the source and target text, the languages, a
 * bilingual layout mode, the state of sharing by email, and two capture modes (Ctrl+C and drag to
 * get words) that exclude each other and are saved through LocalClientService. LoadedAction runs
 * once: Init registers message handlers and loads languages and bilingual options, then the
 * capture modes are restored and a throttled observer on SourceText, SourceLang, TargetLang and
 * DoubleLang is started. That observer compares each snapshot with the Tmp* fields and either
 * translates through GetTranslateText or rebuilds the bilingual layout from the last plain
 * translation. The copy, save, share, email and insert commands all act on TargetText.
 */
using Client.Common;
using Client.Common.Base;
using Client.Common.ViewModel;
using Client.Controls.Base;
using Client.Modules.Components.Models;
using Client.Modules.LoginV2.Behaviors;
using Client.Modules.LoginV2.Enums;
using Client.Modules.LoginV2.Helpers;
using Client.Modules.LoginV2.Models;
using StaticService = Client.Service.StaticService;
using Client.Service.WcfService;
using Core.ClientService.Client;
using Core.ClientService.DataContract;
using Core.Model;
using Lib.Log;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Client.Modules.LoginV2.ViewModels
{
    public class TextTranslateViewViewModel : ViewModelBase
    {
        private string _email;
        public string EmailText { get => _email; set { _email = value; RaisePropertyChanged(nameof(EmailText)); } }
        /// <summary>
        /// Starts true, so the email check in SendEmailCommand passes until the first throttled
        /// validation in CheckEmailInput has run.
        /// </summary>
        private bool _IsVaildEmail = true;
        public bool IsVaildEmail { get => _IsVaildEmail; set { _IsVaildEmail = value; RaisePropertyChanged(nameof(IsVaildEmail)); } }
        private SendEmailStatus _SendEmailStatus;
        public SendEmailStatus SendEmailStatus { get => _SendEmailStatus; set { _SendEmailStatus = value; RaisePropertyChanged(nameof(SendEmailStatus)); } }
        /// <summary>
        /// Set from the bool that SetClipText returns, so the tip shows only when the clipboard
        /// write worked.
        /// </summary>
        private bool _ShowCopyTips = false;
        public bool ShowCopyTips
        {
            get { return _ShowCopyTips; }
            set { _ShowCopyTips = value; RaisePropertyChanged(nameof(ShowCopyTips)); }
        }
        private bool _ShowNoDetect = false;

        public bool ShowNoDetect
        {
            get { return _ShowNoDetect; }
            set { _ShowNoDetect = value; RaisePropertyChanged(nameof(ShowNoDetect)); }
        }

        /// <summary>
        /// Written by setting it to its opposite and then to true. The setter raises a change on
        /// each write, and a binding that reacts only to real value changes still sees one even
        /// when the value was already true.
        /// </summary>
        private bool _IsSetSourceLastCaret;

        public bool IsSetSourceLastCaret
        {
            get { return _IsSetSourceLastCaret; }
            set { _IsSetSourceLastCaret = value; RaisePropertyChanged(nameof(IsSetSourceLastCaret)); }
        }
        /// <summary>
        /// The "None" layout model, taken from the full list in GetLangAndFlags. It is assigned to
        /// DoubleLang when bilingual display is switched off.
        /// </summary>
        public LangModel CloseDoubleLang;
        private LangModel _DoubleLang;

        public LangModel DoubleLang
        {
            get { return _DoubleLang; }
            set
            {
                // Each non-null layout is saved under "TextDoubleLang", so GetDoubleLangModels
                // marks it as checked the next time the lists are built.
                _DoubleLang = value; if (value != null)
                {
                    LocalClientService.SetDicStrsTableData("TextDoubleLang", value.Tag);
                }
                RaisePropertyChanged(nameof(DoubleLang));
            }
        }
        private bool _IsOpenDoubleLang;
        public bool IsOpenDoubleLang
        {
            get { return _IsOpenDoubleLang; }
            set { _IsOpenDoubleLang = value; RaisePropertyChanged(nameof(IsOpenDoubleLang)); }
        }


        /// <summary>
        /// Holds only the two bilingual layouts. "None" is left out here and kept separately in
        /// CloseDoubleLang.
        /// </summary>
        private ObservableCollection<LangModel> _DoubleLangs;

        public ObservableCollection<LangModel> DoubleLangs
        {
            get { return _DoubleLangs; }
            set { _DoubleLangs = value; RaisePropertyChanged(nameof(DoubleLangs)); }
        }
        private ObservableCollection<FlagModel> _Langs;
        public ObservableCollection<FlagModel> Langs
        {
            get { return _Langs; }
            set { _Langs = value; RaisePropertyChanged(nameof(Langs)); }
        }
        private FlagModel _SourceLang;
        public FlagModel SourceLang
        {
            get { return _SourceLang; }
            set { _SourceLang = value; RaisePropertyChanged(nameof(SourceLang)); }
        }
        private string _targettext;

        public string TargetText
        {
            get { return _targettext; }
            set { _targettext = value; RaisePropertyChanged(nameof(TargetText)); }
        }
        private string _sourcetext;

        public string SourceText
        {
            get { return _sourcetext; }
            set { _sourcetext = value; RaisePropertyChanged(nameof(SourceText)); }
        }
        private FlagModel _TargetLang;

        public FlagModel TargetLang
        {
            get { return _TargetLang; }
            set { _TargetLang = value; RaisePropertyChanged(nameof(TargetLang)); }
        }
        private bool _isActiveInsert;

        public bool IsActiveInsert
        {
            get { return _isActiveInsert; }
            set { _isActiveInsert = value; RaisePropertyChanged(nameof(IsActiveInsert)); }
        }


        public ICommand TranslateTextCommand { get; set; }
        public ICommand SendEmailCommand { get; set; }
        public ICommand ShareCommand { get; set; }

        public ICommand CopyTextCommand { get; set; }
        public ICommand SaveFileCommand { get; set; }
        public ICommand InsertTextToAppCommand { get; set; }



        public ICommand LangExChangeCommand { get; set; }
        public ICommand DoubleLangOpenCloseCommand { get; set; }
        public ICommand DoubleLangChangedCommand { get; set; }
        public TextTranslateViewViewModel()
        {

            #region  DoubleLang
            // The parameter is compared as text. "false" in any letter case switches back to
            // CloseDoubleLang. Any other value picks the checked layout, or the first one if none
            // is checked, and marks it as checked.
            this.DoubleLangOpenCloseCommand = new RelayCommand((par) =>
            {
                if (par.ToString().ToLower() == "false")
                {
                    DoubleLang = CloseDoubleLang;
                }
                else
                {
                    var checkdouble = DoubleLangs.FirstOrDefault(X => X.IsChecked);
                    if (checkdouble == null)
                    {
                        DoubleLang = DoubleLangs.FirstOrDefault();
                        DoubleLang.IsChecked = true;
                    }
                    else
                    {
                        DoubleLang = checkdouble;
                        checkdouble.IsChecked = true;
                    }
                }
            });

            this.DoubleLangChangedCommand = new RelayCommand((par) =>
            {
                if (par is string tag)
                {
                    // SingleOrDefault gives null when no tag matches and throws if more than one
                    // does. A null value is assigned but not saved.
                    DoubleLang = DoubleLangs.SingleOrDefault(X => X.Tag == tag);
                }
            });
            #endregion
            this.InsertTextToAppCommand = new RelayCommand(() =>
            {
                Log.Info("InsertTextToAppCommand Start !");
                LocalHelper.InsertTargetWindowText(TargetText);
                Log.Info("InsertTextToAppCommand-> End !");
                IsActiveInsert = false;
            },
            () =>
            {
                // Insert is offered only while the Ctrl+C capture mode is on and there is a
                // translation.
                return !string.IsNullOrEmpty(TargetText) && IsRegisterCtrlC;
            }
             );

            this.SendEmailCommand = new RelayCommand(async () =>
             {
                 SendEmailStatus = SendEmailStatus.Sending;
                 // The shared file holds the translation followed by the localized "translated
                 // with" line, written by ConvertTargetToLocalText before the request is made.
                 var filepath = await ConvertTargetToLocalText(TargetText + "\r\n" + LangHelper.Language.StringCode_TranslatedWith);
                 Log.Info("ShareTranslate->" + (filepath, EmailText).ToString());
                 await this.ExecuteRequestAsync(ClientManager.ShareTranslateTextsAsync(filepath, EmailText),
               "ShareTranslate", () =>
               {
                   // If the request fails, the status becomes Failed and the share ends there.
                   SendEmailStatus = SendEmailStatus.Failed;
               }, true, true);
                 // The failure callback from ExecuteRequestAsync is the only place that sets
                 // Failed in this command, so checking the status here is how the command learns
                 // that the share request failed.
                 if (SendEmailStatus == SendEmailStatus.Failed)
                     return;
                 Log.Info("ShareTranslate-> OK!");
                 // Records the share using the current user's lower-cased name, the address, a
                 // millisecond timestamp, the saved file and both language codes.
                 var email = new LocalEmailModel
                 {
                     UserName = StaticService.CacheService.Current.User.UserName.ToLower(),
                     Email = EmailText,
                     Time = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"),
                     FilePath = filepath,
                     SourceCode = this.SourceLang.LangCode,
                     TargetCode = this.TargetLang.LangCode
                 };
                 await this.SaveLocalEmail(email);
                 SendEmailStatus = SendEmailStatus.Successed;
             },
             () =>
             {
                 // The Send button needs a non-empty address that passed the last regex check, and
                 // a translation to send.
                 if (string.IsNullOrEmpty(EmailText))
                 {
                     return false;
                 }
                 return IsVaildEmail && !string.IsNullOrEmpty(TargetText);
             }
             );
            this.ShareCommand = new RelayCommand(() =>
            {
                // Only resets the email panel to Ready. The send itself is done by
                // SendEmailCommand.
                SendEmailStatus = SendEmailStatus.Ready;
            },
             () =>
            {
                return !string.IsNullOrEmpty(TargetText);
            }
             );

            this.SaveFileCommand = new RelayCommand(() =>
            {
                SaveFileToLocal(TargetText);
            },
           () =>
           {
               return !string.IsNullOrEmpty(TargetText);
           }
            );
            this.CopyTextCommand = new RelayCommand(() =>
            {
                // The copy tip follows the result of the clipboard write, including its single
                // retry.
                ShowCopyTips = SetClipText(TargetText);

            },
           () =>
           {
               return !string.IsNullOrEmpty(TargetText);
           }
            );
            this.TranslateTextCommand = new RelayCommand(async () =>
            {

            }
            );

        }
        private bool _IsRegisterCtrlC;

        public bool IsRegisterCtrlC
        {
            get { return _IsRegisterCtrlC; }
            // Ctrl+C capture and drag to get words exclude each other. Turning this on saves
            // "True" here and, through the other setter, saves "False" under "EnabledDragGetWord".
            // Turning it off does not touch the drag setting.
            set
            {
                _IsRegisterCtrlC = value;
                LocalClientService.SetDicStrsTableData("EnabledScreenWord", value.ToString());
                if (value)
                {
                    this.IsEnableDragToGetWords = false;
                }
                RaisePropertyChanged(nameof(IsRegisterCtrlC));
            }
        }


        private bool _IsRegisterMouseDragC;

        public bool IsEnableDragToGetWords
        {
            get { return _IsRegisterMouseDragC; }
            // Mirror of IsRegisterCtrlC. Turning drag on forces Ctrl+C off and saves both keys.
            // Both setters write value.ToString(), which gives "True" or "False", and bool.Parse
            // reads these back.
            set
            {
                _IsRegisterMouseDragC = value;
                LocalClientService.SetDicStrsTableData("EnabledDragGetWord", value.ToString());
                if (value)
                {
                    this.IsRegisterCtrlC = false;
                }
                RaisePropertyChanged(nameof(IsEnableDragToGetWords));
            }
        }

        private bool _isActiveMain;

        /// <summary>
        /// Flipped rather than set each time captured text arrives, so every capture raises a real
        /// value change for whatever is bound to it.
        /// </summary>
        public bool IsActive
        {
            get { return _isActiveMain; }
            set { _isActiveMain = value; RaisePropertyChanged(nameof(IsActive)); }
        }

        private Action<string> _CtrlCAction;

        public Action<string> CtrlCAction
        {
            get { return _CtrlCAction; }
            set { _CtrlCAction = value; RaisePropertyChanged(nameof(CtrlCAction)); }
        }

        private Action _DragEndAction;
        public Action DragEndAction
        {
            get { return _DragEndAction; }
            set { _DragEndAction = value; RaisePropertyChanged(nameof(DragEndAction)); }
        }

        private Action _DragStartAction;
        public Action DragStartAction
        {
            get { return _DragStartAction; }
            set { _DragStartAction = value; RaisePropertyChanged(nameof(DragStartAction)); }
        }
        private bool isinit;
        /// <summary>
        /// isinit makes this body run once per instance. Init starts first so the message handlers
        /// exist before the capture modes and the observer are set up.
        /// </summary>
        public override void LoadedAction()
        {
            if (isinit)
            {
                return;
            }
            base.LoadedAction();
            Init();
            isinit = true;
            // An empty capture clears only TargetText and leaves SourceText alone. A non-empty
            // capture becomes SourceText, which the source observer then translates after its
            // half-second throttle.
            CtrlCAction = new Action<string>((str) =>
            {
                if (string.IsNullOrEmpty(str))
                {
                    TargetText = null;
                    return;
                }
                IsActive = !IsActive;
                this.SourceText = str;
                IsSetSourceLastCaret = !IsSetSourceLastCaret;
                IsSetSourceLastCaret = true;
            });
            var enablectrlc = LocalClientService.GetDicStrsTableData("EnabledScreenWord");
            // A missing key counts as enabled. EnableCtrlC then turns drag off and saves "False"
            // under "EnabledDragGetWord" before that key is read below.
            if (string.IsNullOrEmpty(enablectrlc) || bool.Parse(enablectrlc))
            {
                EnableCtrlC();
            }
            else
            {
                DiasbleCtrlC();
            }
            // ObservableSource is non-null once the subscription exists, so a second call does not
            // add a second subscriber.
            if (ObservableSource == null)
            {
                ObservableSourceText();
            }
            var enabledragget = LocalClientService.GetDicStrsTableData("EnabledDragGetWord");
            // A missing key or "True" turns drag on, which in turn forces Ctrl+C off. Any other
            // stored value is parsed and applied as it is.
            if (string.IsNullOrEmpty(enabledragget) || bool.Parse(enabledragget))
            {
                IsEnableDragToGetWords = true;
                return;
            }
            IsEnableDragToGetWords = bool.Parse(enabledragget);
        }
        private void EnableCtrlC()
        {
            IsRegisterCtrlC = true;
        }

        private void CheckEmailInput()
        {
            // Validates the address only after typing has paused for half a second.
            // DistinctUntilChanged skips re-checking a value equal to the last one checked.
            // Results are sent back to the synchronization context that was current when this ran.
            Observable.FromEventPattern<PropertyChangedEventArgs>(this, "PropertyChanged").Where((a) => a.EventArgs.PropertyName == nameof(EmailText))
                .Select((_) => EmailText)
                .Throttle(TimeSpan.FromSeconds(0.5))
                .DistinctUntilChanged().ObserveOn(SynchronizationContext.Current).Subscribe((t) =>
                {
                    IsVaildEmail = Regex.IsMatch(t, @"^[a-zA-Z0-9_.+-]+@[a-zA-Z0-9_-]+(\.[a-zA-Z0-9_-]+)+$");
                    SendEmailStatus = SendEmailStatus.Ready;
                    // Asks WPF to run every command's CanExecute again, so the Send button follows
                    // the new IsVaildEmail without waiting for other input.
                    CommandManager.InvalidateRequerySuggested();
                });
        }

        private void DiasbleCtrlC()
        {
            IsRegisterCtrlC = false;
        }

        /// <summary>
        /// Subscription created by ObservableSourceText. LoadedAction uses it only to tell whether
        /// the observer has already started.
        /// </summary>
        IDisposable ObservableSource;


        private void ObservableSourceText()
        {
            // The anonymous-type snapshot has value equality over all five members.
            // DistinctUntilChanged therefore drops a snapshot equal to the previous one, and
            // Throttle passes on only the last snapshot after half a second without changes.
            ObservableSource = Observable.FromEventPattern<PropertyChangedEventArgs>(this, "PropertyChanged").Where((a) => a.EventArgs.PropertyName == nameof(SourceText) || a.EventArgs.PropertyName == nameof(SourceLang)
            || a.EventArgs.PropertyName == nameof(TargetLang) || a.EventArgs.PropertyName == nameof(DoubleLang))
            .Select((_) => (new
            {
                SourceText,
                SourceLang,
                TargetLang,
                DoubleLang,
                TargetText
            }))
            .Throttle(TimeSpan.FromSeconds(0.5))
            .DistinctUntilChanged().ObserveOn(SynchronizationContext.Current).Subscribe(async (t) =>
            {
                // Drag results set SourceText directly. The one-second window in the
                // SetDragLangEnd handler covers this half-second throttle, so that text is not
                // translated again.
                if (this.IsDragTranslate)
                    return;
                if (SourceLang == null)
                {
                    if (string.IsNullOrEmpty(t.SourceText))
                    {
                        TargetText = string.Empty;
                    }
                    return;
                }
                if (t.TargetLang == null)
                {
                    return;
                }
                var IsSourceChanged = (t.SourceText != TmpSourceText);
                var IsSourceLangChanged = (t.SourceLang != TmpSourceLang);
                // A different FlagModel instance with the same LangCode (for example after Langs
                // is rebuilt) does not count as a source language change.
                if (TmpSourceLang != null && IsSourceLangChanged)
                {
                    IsSourceLangChanged = t.SourceLang.LangCode != TmpSourceLang.LangCode;
                }
                var IsTargetLangChanged = t.TargetLang != TmpTargetLang;
                var IsDoubleLangChanged = t.DoubleLang != TmpDoubleLang;

                // Recorded before the IsTranslating check. A translation that is running compares
                // this against the text it sent and starts again with the newer text, so edits
                // made during a request are not lost.
                TmpSourceText = t.SourceText;
                if (this.IsTranslating)
                {
                    return;
                }
                // When only the layout changed, the saved plain translation is rearranged and no
                // request is sent.
                if (IsDoubleLangChanged && !IsSourceChanged && !IsSourceLangChanged && !IsTargetLangChanged)
                {
                    JustChangeDoubleLangToTranslate();

                }
                else
                {
                    if (string.IsNullOrEmpty(t.SourceText))
                    {
                        TargetText = string.Empty;
                    }

                    // Reached when nothing compared differs, for example when SourceLang was
                    // replaced by an equal-code instance. Nothing is re-sent.
                    if (!IsDoubleLangChanged && !IsSourceChanged && !IsSourceLangChanged && !IsTargetLangChanged)
                    {

                        return;
                    }
                    if (!string.IsNullOrEmpty(t.SourceText) && SourceLang != null && !string.IsNullOrEmpty(SourceLang.LangCode) && TargetLang != null)
                    {
                        // Over 5000 characters shows a message and returns before the language
                        // snapshots below are updated, so the next change is compared against the
                        // older languages.
                        if (t.SourceText.Length > 5000)
                        {
                            RequestViewHelper.Info(LangHelper.Language.StringMsg_WordsToMuch);
                            return;
                        }
                        Log.Info("TranslateText->" + t.SourceText);
                        await TranslateText(t.SourceText);
                        // TmpTargetText keeps the plain translation, without layout, that
                        // JustChangeDoubleLangToTranslate builds from.
                        TmpTargetText = TargetText;
                    }
                }
                // Rebuilds from TmpTargetText, so running it again after a layout-only change
                // gives the same text.
                JustChangeDoubleLangToTranslate();

                this.TmpSourceLang = t.SourceLang;
                this.TmpTargetLang = t.TargetLang;
                this.TmpDoubleLang = t.DoubleLang;
            });
        }



        private async Task TranslateText(string str)
        {
            await TranslatebySourceLang();
        }
        private LangModel TmpDoubleLang;

        private string TmpTargetText;
        /// <summary>
        /// Builds TargetText from SourceText and the saved plain translation. With "Hello" and
        /// "Bonjour", source-first gives "Hello", a newline, then "Bonjour", and "None" gives back
        /// "Bonjour". Since it never reads the current TargetText, switching layouts repeatedly
        /// does not stack text. It does nothing while either text is empty.
        /// </summary>
        private void JustChangeDoubleLangToTranslate()
        {
            if (!string.IsNullOrEmpty(SourceText) && !string.IsNullOrEmpty(TargetText))
            {
                var doublelang = DoubleLang.Tag.ToEnum<EBilingualType>();
                switch (doublelang)
                {
                    case EBilingualType.None:
                        TargetText = TmpTargetText;
                        break;
                    case EBilingualType.CrossParagraphAndSourceFirst:
                        TargetText = SourceText + Environment.NewLine + TmpTargetText;
                        break;
                    case EBilingualType.CrossParagraphAndDestinationFirst:
                        TargetText = TmpTargetText + Environment.NewLine + SourceText;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Variant used after a drag, when TargetText was just set to the plain result. It wraps
        /// the current TargetText once. "None" leaves it as it is.
        /// </summary>
        private void JustChangeDoubleLangToTranslate2()
        {
            if (!string.IsNullOrEmpty(SourceText) && !string.IsNullOrEmpty(TargetText))
            {
                var doublelang = DoubleLang.Tag.ToEnum<EBilingualType>();
                switch (doublelang)
                {
                    case EBilingualType.CrossParagraphAndSourceFirst:
                        TargetText = SourceText + Environment.NewLine + TargetText;
                        break;
                    case EBilingualType.CrossParagraphAndDestinationFirst:
                        TargetText = TargetText + Environment.NewLine + SourceText;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Tmp* fields hold the values of the last handled snapshot, used by the source observer to
        /// decide what changed.
        /// </summary>
        string TmpSourceText;
        FlagModel TmpSourceLang;
        FlagModel TmpTargetLang;

        /// <summary>
        /// True for one second after a drag result arrives, while the source observer ignores its
        /// snapshots.
        /// </summary>
        private bool IsDragTranslate;

        private async Task TranslatebySourceLang()
        {
            // Asks the view to move the caret to the end of the source box through the change
            // notification.
            IsSetSourceLastCaret = true;
            var sourcetext = SourceText;
            // Always requests a plain translation with lower-cased codes. The bilingual layout is
            // added afterwards from TmpTargetText.
            TargetText = await this.GetTranslateText(SourceText, SourceLang.LangCode.ToLower(), TargetLang.LangCode.ToLower(), EBilingualType.None);
            IsActiveInsert = true;
            CommandManager.InvalidateRequerySuggested();
            // If the observer recorded newer non-empty text while this request ran, the current
            // SourceText is translated again. Text cleared during the request does not trigger a
            // retry.
            if (this.TmpSourceText != sourcetext && !string.IsNullOrEmpty(TmpSourceText))
            {
                await this.TranslatebySourceLang();
            }

        }
        private async Task<string> TranslatebyDragText(string sourcetext, string sourceCode, string targetCode)
        {
            // Both languages are looked up by exact LangCode in Langs, which sets SourceLang and
            // TargetLang before the request.
            this.SourceLang = Langs.FirstOrDefault(X => X.LangCode == sourceCode);
            this.TargetLang = Langs.FirstOrDefault(X => X.LangCode == targetCode);
            return await this.GetTranslateText(sourcetext, SourceLang.LangCode.ToLower(), TargetLang.LangCode.ToLower(), EBilingualType.None);
        }

        public override void InitAggs()
        {
            base.InitAggs();
        }

        /// <summary>
        /// Message handlers are registered before the first await. When the language request is
        /// still pending, LoadedAction carries on and Langs and TargetLang are set later, and that
        /// change reaches the source observer.
        /// </summary>
        private async void Init()
        {
            MessageReceiver.MessageReceive(this, "UpdateLangMenusMF", (arg) =>
             {
                 Log.Info("UpdateLangMenusMF");
                 UpdateUILang();
                 // Same flip-then-true write as in CtrlCAction, so the source box reacts after the
                 // menu texts are renamed.
                 this.IsSetSourceLastCaret = !IsSetSourceLastCaret;
                 this.IsSetSourceLastCaret = true;
             });
            MessageReceiver.MessageReceive(this, "ShowNoDetect", (arg) =>
            {
                // Pulses the flag, true and then false, so a bound view sees a change each time
                // the message arrives, and clears the result.
                this.ShowNoDetect = true;
                this.ShowNoDetect = false;
                TargetText = null;
            });
            MessageReceiver.MessageReceive(this, "OpenGetWords", async (arg) =>
            {
                this.IsEnableDragToGetWords = true;
            });
            MessageReceiver.MessageReceive(this, "CloseGetWords", async (arg) =>
            {
                this.IsEnableDragToGetWords = false;
            });
            MessageReceiver.MessageReceive(this, "SetDragLangEnd", async (arg) =>
            {
                this.IsDragTranslate = true;

                IsActive = !IsActive;
                // The message argument is read dynamically. It must carry SourceText and
                // TargetText members, or the runtime binder throws.
                this.SourceText = ((dynamic)arg).SourceText;
                this.TargetText = ((dynamic)arg).TargetText;
                // Snapshots are aligned with the drag result, so the source observer does not
                // treat this text as new later on.
                this.TmpSourceText = this.SourceText;
                this.TmpTargetText = this.TargetText;
                IsSetSourceLastCaret = !IsSetSourceLastCaret;
                IsSetSourceLastCaret = true;
                JustChangeDoubleLangToTranslate2();

                await Task.Delay(1000);
                this.IsDragTranslate = false;
                // Clears the shared cache flag once the one-second ignore window has ended.
                StaticService.CacheService.Current.IsDragToTranslating = false;
            });
            MessageReceiver.MessageReceive(this, "UpdateAddtionalTranslateType", (arg) =>
            {
                var enablectrlc = LocalClientService.GetDicStrsTableData("EnabledScreenWord");
                var enabledragget = LocalClientService.GetDicStrsTableData("EnabledDragGetWord");
                // Both keys must hold parseable values, since bool.Parse throws on null or other
                // text. Drag is applied first, so when both are stored as "True", Ctrl+C ends up
                // on and drag off.
                this.IsEnableDragToGetWords = bool.Parse(enabledragget);
                this.IsRegisterCtrlC = bool.Parse(enablectrlc);
            }); 
            GetLangAndFlags();

            CheckEmailInput();

            // The user's languages; the target starts as the one the user set (the first
            // language if none is set).
            Langs = new ObservableCollection<FlagModel>(await GetUserFlagsWithAll());
            // Code of the first cached flag marked as the target language, or null when none is
            // marked or the cache has no flags.
            var target = StaticService.CacheService.Current.Flags?.FirstOrDefault(x => x.IsTargetLang)?.LangCode;
            TargetLang = Langs.FirstOrDefault(x => x.LangCode == target) ?? Langs.FirstOrDefault();
        }

        private void UpdateUILang()
        {
            this.DoubleLangs.ToList().ForEach((x) =>
            {
                // Rebuilds each layout's display name from the localization key
                // "StringMenu_EBilingualType" plus its tag.
                x.Name = ("StringMenu_EBilingualType" + x.Tag).ToAllMatchLangString();
            });
        }

        private void GetLangAndFlags()
        {
            // The full list, including "None", is built only to get the "None" model for
            // CloseDoubleLang.
            var closedoublelangs = new ObservableCollection<LangModel>(GetDoubleLangModels(false));

            CloseDoubleLang = closedoublelangs.First();
            this.DoubleLangs = new ObservableCollection<LangModel>(GetDoubleLangModels(true));
            // With nothing saved, GetDoubleLangModels(true) checks its first entry, source-first,
            // so bilingual display starts open. A saved "None" matches neither entry, so it starts
            // closed with CloseDoubleLang.
            this.IsOpenDoubleLang = DoubleLangs.FirstOrDefault(X => X.IsChecked) != null;
            if (this.IsOpenDoubleLang)
            {
                DoubleLang = DoubleLangs.FirstOrDefault(X => X.IsChecked);
            }
            else
            {
                DoubleLang = CloseDoubleLang;
            }
        }

        public async Task<List<FlagModel>> GetUserFlagsWithAll()
        {

            if (StaticService.CacheService.Current.IsOffVersion)
            {
                // The offline build takes its language codes from the cache, and each code also
                // supplies the display name.
                return StaticService.CacheService.Current.OffVersionLangCodes.Select(x => new FlagModel { LangCode = x, Name = x.ToLangString() }).ToList();
            }
            else
            {
                var languageTypes = await this.ExecuteRequestAsync(ClientManager.Proxy.GetUserLanguageTypeList(), "GetUserLanguageTypeList", null, true, true);
                if (languageTypes.Any())
                {
                    return languageTypes.Select(x => new FlagModel { LangCode = x.Value, Name = x.Name.ToLangString() }).ToList();
                }
                else
                {
                    // An empty language list from the service is turned into an exception.
                    throw new Exception("GetUserLanguageTypeList Error!");
                }
            }
        }

        public string GetFlagNameWithLangCode(string code)
        {
            return code.ToLangString();
        }

        public List<LangModel> GetDoubleLangModels(bool isExpectNone)
        {
            // The order matters: with no saved choice, the first remaining code is the one marked
            // as checked.
            List<string> codes = new List<string>() { "None", "CrossParagraphAndSourceFirst", "CrossParagraphAndDestinationFirst" };
            if (isExpectNone) codes.RemoveAt(0);
            string localdoublelang = LocalClientService.GetDicStrsTableData("TextDoubleLang");
            if (string.IsNullOrEmpty(localdoublelang))
            {
                localdoublelang = codes.First();
            }
            var listtypes = codes.Select(X => new LangModel
            {
                Name = ("StringMenu_EBilingualType" + X).ToAllMatchLangString(),
                Tag = X,
                IsChecked = (X == localdoublelang)
            });
            return listtypes.ToList();
        }

        #region Translate
        public async Task<string> GetTranslateText(string source, string sourceCode, string targetCode, EBilingualType EBilingualType)
        {
            // IsTranslating makes the source observer only record new text until this request
            // ends. Both the failure callback and the normal path clear it.
            this.IsTranslating = true;
            // The anonymous object is used only for the request log line.
            var requestpar = new
            {
                IsRegisterCtrlC,
                source,
                sourceCode,
                targetCode,
                EBilingualType,
                now = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss .fffff")
            };
            var starttime = DateTime.Now;
            Log.Info("TranslateTextsNoLoginAsync-> Request:" + requestpar.ToString());
            var para = new TranslateTextsParam
            {
                SrcContent = requestpar.source,
                EBilingualType = requestpar.EBilingualType,
                SrcLanguageType = sourceCode.ToEnum<LanguageType>(),
                TgtLanguageType = targetCode.ToEnum<LanguageType>()
            };
            // The result of ExecuteRequestHandleAsync is returned as it is, after the flag is
            // reset.
            var resultdata = await this.ExecuteRequestHandleAsync(ClientManager.Proxy.TranslateTextsNoLoginAsync(para),
            "TranslateTextsNoLoginAsync",
            (ex) =>
            {
                this.IsTranslating = false;
            }, true, false, null);
            Log.Info("TranslateTextsNoLoginAsync -> OK! Cost time ：" + (DateTime.Now - starttime).ToString());
            this.IsTranslating = false;
            return resultdata;
        }



        private void SaveFileToLocal(string text)
        {
            System.Windows.Forms.SaveFileDialog fileDialog = new System.Windows.Forms.SaveFileDialog();
            fileDialog.Filter = "txt file(*.txt)|*.txt";
            fileDialog.RestoreDirectory = true;
            // The default name is "<source name>_<target name>.txt". After the user confirms, the
            // file is written and then opened through LocalClientService.
            fileDialog.FileName = SourceLang.Name + "_" + TargetLang.Name + ".txt";
            if (fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                System.IO.File.WriteAllText(fileDialog.FileName, text);
                LocalClientService.OpenTransletedFile(fileDialog.FileName, true);
            }
        }

        public bool SetClipText(string txt)
        {
            try
            {
                // The clipboard can be held by another process. One retry is made after DoEvents
                // pumps pending messages, and the method returns false only if both attempts
                // throw.
                System.Windows.Forms.Clipboard.SetDataObject(txt);
                return true;
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message, ex);
                System.Windows.Forms.Application.DoEvents();
                try
                {
                    System.Windows.Forms.Clipboard.SetDataObject(txt);
                    Log.Info("Clipboard->Set Text Again!");
                    return true;
                }
                catch (Exception ex2)
                {
                    Log.Error(ex2.Message, ex2);
                    Log.Info("Clipboard->Set Text Failed!");
                    return false;
                }
            }
        }

        private async Task<string> ConvertTargetToLocalText(string text)
        {
            // The file is written on the thread pool under the folder saved as "TranslatePath",
            // which is created first if it does not exist.
            return await Task.Run(() =>
             {
                 var SavePath = LocalClientService.GetDicStrsTableData("TranslatePath");
                 if (!Directory.Exists(SavePath))
                 {
                     Directory.CreateDirectory(SavePath);
                 }
                 // The name has one-second resolution,
                 // "<source>_<target>(yyyy-MM-dd-HH.mm.ss).txt". WriteAllText replaces a file of
                 // the same name, so two shares within the same second use the same file.
                 string fname = SourceLang.Name + "_" + TargetLang.Name + "(" + System.DateTime.Now.ToString("yyyy-MM-dd-HH.mm.ss") + ").txt";
                 var filepath = System.IO.Path.Combine(SavePath, fname);
                 Log.Info("ConvertTargetToLocalText->" + filepath);
                 System.IO.File.WriteAllText(filepath, text);
                 Log.Info("ConvertTargetToLocalText-> OK!");
                 return filepath;
             });
        }

        public async Task SaveLocalEmail(LocalEmailModel email)
        {

        }

        #endregion
    }
}
