/*
 * Runs the translation of one file, or of a batch one file at a time, through
 * ClientManager.MergeTranslateFileAsync, and mirrors its progress into bindable properties and
 * broadcast messages. HandleTransAction builds the request from the user's cached settings. It
 * answers a wrong-source-language fault with a second request on the detected language, then
 * routes the outcome to TransComplete, HandleTransFailed or HandleBatchTransEndFailed; each of
 * these resets the shared cache flags and batch fields. In a batch, HandleTransAction advances
 * BatchIndex and posts "HandleBatchTranslate", whose receiver in InitAggs calls HandleTransAction
 * again for the next file, so the batch runs as a chain of messages. Cancel and disconnect
 * messages cancel the current pair of token sources, and the flags set alongside them decide how
 * the ended run is reported.
 */
using Client.Base.ModelBase;
using Client.Common;
using Client.Common.Base;
using Client.Common.ViewModel;
using Client.Controls.Base;
using Client.EntityModels.Enums;
using Client.EntityModels.Login;
using Client.MapModels;
using Client.Service.WcfService;
using Core.ClientService.Client;
using Core.Model;
using Lib.Log;
using NetRpc.Contract;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using StaticService = Client.Service.StaticService;
using Transition = Client.Common.Transition;

namespace Client.Modules.LoginV2.ViewModels
{
    /// <summary>
    /// Per-run state lives on the instance, while CurrentPercent is static and so shared by every
    /// instance. The batch chain and the cancel messages reach an instance only through the
    /// receivers that InitAggs registers.
    /// </summary>
    public class TranslateCircleViewModel : ViewModelBase
    {
        /// <summary>
        /// PercentUIModel is replaced rather than changed on each update, so every new percent
        /// raises a change notification.
        /// </summary>
        private UIModel _PercentUIModel;
        private UIModel _UIModel;
        private RelayCommand _ToMenuCommand;
        private bool _IsStartTrans = false;
        private bool _isCanceling;
        private int _SplitCount;
        private bool _ShowSplitMessage;
        private string _SplitMessage;
        /// <summary>
        /// One-based index of the split part being translated. The progress callback sets it from
        /// the zero-based step index plus one, and each run starts it at 1.
        /// </summary>
        private int _currentSplitIndex;
        private bool isFILPLeft = false;
        private bool isFILPUp = false;
        private bool isFILPRight = false;
        private bool isFILPDown = false;
        private Transition.RotateDirection _RotateDirection;
        private bool _isMin = false;
        private bool _isHasFile = false;
        /// <summary>
        /// Percent of the current split part. Progress updates it only while SplitCount is above
        /// one, and the end-of-run resets set it back to 0.
        /// </summary>
        private double _SplitChildPercent = 0;
        public bool IsDoubleLang;
        public bool IsBeforePagrah;
        /// <summary>
        /// TargetPath keeps the output folder of the run, so the batch continuation in InitAggs can
        /// reuse it for the next file.
        /// </summary>
        private string SourcePath;
        private string TargetPath;
        /// <summary>
        /// Progress callback for the current run. Each start of HandleTransAction replaces it, and
        /// the failure handlers set it to null.
        /// </summary>
        private Func<StepInfo<CS_MergeTranslateStep>, Task> TranslateProgress;
        /// <summary>
        /// Languages the run was started with. The batch continuation reuses them, so the next file
        /// starts again from SourceLang, not from a language detected for an earlier file.
        /// </summary>
        public LanguageType SourceLang;
        public LanguageType TargetLang;
        /// <summary>
        /// Paths of the files in a batch, indexed by BatchIndex. FailedBatchFiles collects the ones
        /// that did not translate and must be set before a batch run, because failures are added to
        /// it directly. All three are cleared when a run completes or fails.
        /// </summary>
        public string[] BatchFiles { get; set; }
        public int BatchIndex { get; set; }
        public List<string> FailedBatchFiles { get; set; }
        /// <summary>
        /// True when BatchIndex points at the last file: with three files only BatchIndex 2 gives 3
        /// == 2 + 1. False whenever BatchFiles is null.
        /// </summary>
        public bool IsBatchEnd { get { return BatchFiles != null && BatchFiles.Length == (BatchIndex + 1); } }
        /// <summary>
        /// PercentUIModel
        /// </summary>
        public UIModel PercentUIModel
        {
            get { return _PercentUIModel; }
            set
            {
                _PercentUIModel = value;
                RaisePropertyChanged(nameof(PercentUIModel));
            }
        }

        /// <summary>
        /// UIModel
        /// </summary>
        public UIModel UIModel
        {
            get { return _UIModel; }
            set
            {
                _UIModel = value;
                RaisePropertyChanged(nameof(UIModel));
            }
        }

        /// <summary>
        /// ToMenu
        /// </summary>
        public RelayCommand ToMenuCommand
        {
            get { return _ToMenuCommand; }
            set
            {
                _ToMenuCommand = value;
                RaisePropertyChanged(nameof(ToMenuCommand));
            }
        }

        /// <summary>
        /// Shows the logged-in menu for a finished file; TransComplete passes the result's file
        /// type as the argument.
        /// </summary>
        public RelayCommand ToMenuFileCommand { get; set; }

        public LocalClientService LocalClientService { get; set; }

        /// <summary>
        /// IsStartTrans
        /// </summary>
        public bool IsStartTrans
        {
            get { return _IsStartTrans; }
            set
            {
                _IsStartTrans = value;
                RaisePropertyChanged(nameof(IsStartTrans));
            }
        }

        /// <summary>
        /// isCanceling
        /// </summary>
        public bool IsCanceling
        {
            get { return _isCanceling; }
            set
            {
                _isCanceling = value;
                RaisePropertyChanged(nameof(IsCanceling));
            }
        }

        /// <summary>
        /// Set by the NetDisConnected message and checked after the request ends, where it outranks
        /// every other outcome.
        /// </summary>
        private bool IsNetDisconnected { get; set; }

        public int SplitCount
        {
            get
            {
                return _SplitCount;
            }

            set
            {
                _SplitCount = value;
                RaisePropertyChanged(nameof(SplitCount));
            }
        }
        public bool ShowSplitMessage
        {
            get { return _ShowSplitMessage; }
            set
            {
                _ShowSplitMessage = value;
                RaisePropertyChanged(nameof(ShowSplitMessage));
            }
        }
        public string SplitMessage
        {
            get { return _SplitMessage; }
            set
            {
                _SplitMessage = value;
                RaisePropertyChanged(nameof(SplitMessage));
            }
        }
        public int CurrentSplitIndex
        {
            get
            { return _currentSplitIndex; }
            set
            {
                _currentSplitIndex = value;
                RaisePropertyChanged(nameof(CurrentSplitIndex));
            }
        }

        public bool IsFilpLeft
        {
            get => isFILPLeft;
            set
            {
                isFILPLeft = value;
                RaisePropertyChanged(nameof(IsFilpLeft));
            }
        }

        public bool IsFilpUp
        {
            get => isFILPUp;
            set
            {
                isFILPUp = value;
                RaisePropertyChanged(nameof(IsFilpUp));
            }
        }

        public bool IsFilpRight
        {
            get => isFILPRight;
            set
            {
                isFILPRight = value;
                RaisePropertyChanged(nameof(IsFilpRight));
            }
        }

        public bool IsFilPDown
        {
            get => isFILPDown;
            set
            {
                isFILPDown = value;
                RaisePropertyChanged(nameof(IsFilPDown));
            }
        }

        public Transition.RotateDirection RotateDirection
        {
            get => _RotateDirection;
            set
            {
                _RotateDirection = value;
                RaisePropertyChanged(nameof(RotateDirection));
            }
        }
        public bool IsMin
        {
            get => _isMin;
            set
            {
                _isMin = value;
                RaisePropertyChanged(nameof(IsMin));
            }
        }
        public bool IsHasFile
        {
            get => _isHasFile;
            set
            {
                _isHasFile = value;
                RaisePropertyChanged(nameof(IsHasFile));
            }
        }
        public double SplitChildPercent
        {
            get => _SplitChildPercent;
            set
            {
                _SplitChildPercent = value;
                RaisePropertyChanged(nameof(SplitChildPercent));
            }
        }
        public RelayCommand TTCommand { get; set; }
        private CancellationTokenSource cancelTokenSource = new CancellationTokenSource();
        private CancellationTokenSource cancelTokenSourceAgain = new CancellationTokenSource();
        public TranslateCircleViewModel()
        {
            LocalClientService = new LocalClientService();
            ToMenuFileCommand = new RelayCommand(obj =>
            {
                // Leaving for a menu also marks the view as no longer translating.
                IsStartTrans = false;
                IsHasFile = true;
                // An unknown file type (null) leaves FileType at its default, as ToMenuCommand does.
                UIModel = new UILogedMenuModel() { FileType = (obj as TransFileType?).GetValueOrDefault() };
            });
            // Shows the plain logged-in menu; both failure handlers run it to leave the progress
            // view.
            ToMenuCommand = new RelayCommand(() =>
            {
                IsStartTrans = false;
                UIModel = new UILogedMenuModel();
            });
            // Starts the percent display at zero; LoadedAction later replaces it with the last
            // reported value.
            PercentUIModel = new UIPercentModel() { Percent = "0" };
            TTCommand = new RelayCommand(() =>
            {
            });
        }
        /// <summary>
        /// Chooses a rotation for each progress update by parsing a random number from 0 to 3 as
        /// the enum value with that number. A new Random is made on every call.
        /// </summary>
        private Transition.RotateDirection RandomDirection()
        {
            Random random = new Random();
            return (Transition.RotateDirection)Enum.Parse(typeof(Transition.RotateDirection), random.Next(0, 4).ToString());
        }

        /// <summary>
        /// Static, so the last percent survives this view being unloaded and reloaded, and
        /// LoadedAction shows it again. Completion and failure set it back to "0".
        /// </summary>
        private static string CurrentPercent = "0";
        /// <summary>
        /// Marks the view as translating again and forgets an earlier disconnect when the view
        /// comes back.
        /// </summary>
        public override void LoadedAction()
        {
            base.LoadedAction();
            IsStartTrans = true;
            IsNetDisconnected = false;
            PercentUIModel = new UIPercentModel() { Percent = CurrentPercent };
        }

        public override void UnLoadedAction()
        {
            base.UnLoadedAction();
            IsStartTrans = false;
        }

        /// <summary>
        /// 获取翻译模式
        /// </summary>
        /// <returns></returns>
        private Core.Model.TranslateMode GetTranslateMode()
        {
            // Maps the cached translate mode setting to the mode sent with the request; any value
            // not listed falls back to OptimizeSpeed, the same as Translation.
            return (StaticService.CacheService.Current.TranslateMode) switch
            {
                StaticService.TranslateMode.Translation => TranslateMode.OptimizeSpeed,
                StaticService.TranslateMode.Machine => TranslateMode.OriginEngine,
                StaticService.TranslateMode.Sentence => TranslateMode.JustSentence,
                _ => TranslateMode.OptimizeSpeed,
            };
        }

        private EBilingualType GetEBilingualType()
        {
            // Maps the cached bilingual layout setting to the request's bilingual type; an
            // unlisted value gives SentenceTran, the same as UnionDisplay.
            return (StaticService.CacheService.Current.DoubleLangEnum) switch
            {
                DoubleLangEnum.UnionDisplay => EBilingualType.SentenceTran,
                DoubleLangEnum.Clipping => EBilingualType.HorizontalTitle_EN_CN,
                DoubleLangEnum.HorizontalTitle => EBilingualType.HorizontalTitle_CN_EN,
                DoubleLangEnum.VerticalLineTitle => EBilingualType.VerticalLineTitle_EN_CN,
                DoubleLangEnum.VerticalLineTitle2 => EBilingualType.VerticalLineTitle_CN_EN,
                DoubleLangEnum.OnlyShowTran => EBilingualType.OnlyShowSentenceTran,
                DoubleLangEnum.OnlyShowOrigin => EBilingualType.OnlyShowSentenceOrigin,
                _ => EBilingualType.SentenceTran
            };
        }

        /// <summary>
        /// Translates one file and decides how the run ends. With isBatch set, source language
        /// detection is turned off and per-file errors are collected in FailedBatchFiles instead of
        /// ending the run. The method then posts the message that starts the next file.
        /// </summary>
        public async Task HandleTransAction(string sourcePath, string _targetPath, LanguageType sourceLang, LanguageType targetLang, bool isBatch = false)
        {
            Lib.Log.Log.Info("HandleTransAction !->Start！");
            SourceLang = sourceLang;
            TargetLang = targetLang;
            // New token sources are created for every run, because the ones from a previous run
            // may already be canceled. A canceled source would end the new request at once. The
            // CancelTranslate and NetDisConnected handlers cancel whichever pair is current. A lost
            // connection or a skip of a previous run is forgotten as well.
            cancelTokenSource = new CancellationTokenSource();
            cancelTokenSourceAgain = new CancellationTokenSource();
            IsNetDisconnected = false;
            IsSkipToTranslate = false;
            IsCanceling = false;
            // IsTranslating stays true until TransComplete or one of the failure handlers clears
            // it.
            StaticService.CacheService.Current.IsTranslating = true;
            CurrentSplitIndex = 1;
            SourcePath = sourcePath;
            TargetPath = _targetPath;
            // Set when the catch block has already dealt with the outcome (a wrong language or a
            // timeout), so the single-file success step below does not run TransComplete a second
            // time or without a result.
            bool isHandledError = false;

            // Tells listeners a translation is running; TransComplete and both failure handlers
            // later send false.
            MessageBase.NotifyObject("UpdateTranslateStatus", true);
            Lib.Log.Log.Info("HandleTransAction !->RecordLocalEvent Start！");
            // The returned record is sent with every percent in UpdateLocalTranslatePercent, which
            // ties the progress to this file's local event.
            var localdata = LocalClientService.RecordLocalEvent("Translate", sourcePath);
            Lib.Log.Log.Info("HandleTransAction !->RecordLocalEvent End！");
            // Called for each progress step. When the step's child is the split translate step,
            // the part index and part percent come from it; any other step resets SplitCount to 0.
            TranslateProgress = async e =>
            {
                Lib.Log.Log.Info($"ClientManager_Progress->{e}");
                RotateDirection = RandomDirection();
                IsMin = true;
                if (e.Child != null && e.Child.Name == CS_MergeTranslateStep.CS_TranslateSteps)
                {
                    var mergeStep = e.Child.To<CS_MergeTranslateStep>();
                    var translateStep = mergeStep.Child.To<CS_TranslateStep>();
                    // The zero-based step index is made one-based: Index 2 is shown as part 3.
                    CurrentSplitIndex = translateStep.Index + 1;
                    var sp = translateStep.Child.Name;
                    if (SplitCount > 1)
                        SplitChildPercent = mergeStep.Child.Percent;
                }
                else
                {
                    SplitCount = 0;
                }
                // NaN becomes "0"; otherwise F0 rounds to a whole number, so 42.6 is shown as
                // "43".
                var percent = double.IsNaN(e.Percent) ? "0" : e.Percent.ToString("F0");

                PercentUIModel = new UIPercentModel() { Percent = percent };
                // Also kept in the static field, so a reloaded view resumes at this value.
                CurrentPercent = percent;
                MessageBase.NotifyObject("UpdateTranslatePercent", CurrentPercent);
                Lib.Log.Log.Info($"ClientManager_Progress!->{percent}");
                MessageBase.NotifyObject("UpdateLocalTranslatePercent", (localdata, percent));
            };
            var dir = _targetPath;
            Lib.Log.Log.Info("ClientManager_Progress!->Start！");
            string targetPath = null;

            // Receives the number of parts the file was split into. The automatic split notice
            // shows only when the user chose no page split and the count is above one: a count of
            // 3 with SplitPages null shows it, while a count of 1 or a chosen SplitPages hides it.
            Func<int, Task> splitCount = async count =>
            {
                SplitCount = count;
                Lib.Log.Log.Info($"splitCount->{SplitCount.ToString()}");
                if (!StaticService.CacheService.Current.SplitPages.HasValue && SplitCount > 1)
                {
                    Lib.Log.Log.Info($"ShowAutoSplitMessage->{SplitCount.ToString()}");
                    ShowAutoSplitMessage();
                }
                else
                {
                    ShowSplitMessage = false;
                    SplitMessage = null;
                }
            };
            // Forwards a finished part to listeners, but only for a file split into more than one
            // part.
            Func<string, Task> splitFileTranslated = async str =>
            {
                if (SplitCount > 1)
                {
                    MessageBase.NotifyObject("ShowSplitTranslated", str);
                }
            };
            // Set when the request ended with an error outside the handled kinds; every
            // TransComplete call below requires it to be false.
            var isNetCancel = false;
            // The request is built as an object first, so the same values are both logged and
            // copied into TranslateParam; an anonymous type's ToString lists every property. In a
            // batch, the output file type is the enum default and split pages is null, instead of
            // the cached choices. AdminDebug wins over Debug when both are set.
            var request = new
            {
                messageId = Guid.NewGuid(),
                isDetectSrcLanguage = !isBatch,
                srcFullPath = sourcePath,
                tgtDir = dir,
                tgtFileTypeForPdfOrImage = StaticService.CacheService.Current.IsBatchTranslate ? default(TgtFileTypeForPdfOrImage) : StaticService.CacheService.Current.TranslateSelectFileType,
                srcLanguageType = sourceLang,
                tgtLanguageType = targetLang,
                IsBilingual = IsDoubleLang,
                isSentence = IsBeforePagrah,
                IsDebug = StaticService.CacheService.Current.IsDebug,
                translateMode = GetTranslateMode(),
                splitPages = StaticService.CacheService.Current.IsBatchTranslate ? null : StaticService.CacheService.Current.SplitPages,
                token = cancelTokenSource.Token,
                RunMode = StaticService.CacheService.Current.IsAdminDebug ? RunMode.AdminDebug : StaticService.CacheService.Current.IsDebug ? RunMode.Debug : RunMode.Default,
                BilingualType = GetEBilingualType()
            };
            LogRequest(nameof(ClientManager.MergeTranslateFileAsync), request.ToString());
            // Second request after a wrong-language fault. It reads sourceLang when it is called,
            // so it uses the detected language set in the catch block. It turns detection off,
            // uses cancelTokenSourceAgain, writes the shared targetPath, and returns null once its
            // error callback has run.
            Func<bool, Task<string>> TransAgain = async (_isBatch) =>
            {
                var istransok = true;
                var requestAgain = new
                {
                    messageId = Guid.NewGuid(),
                    isDetectSrcLanguage = false,
                    srcFullPath = sourcePath,
                    tgtDir = dir,
                    tgtFileTypeForPdfOrImage = StaticService.CacheService.Current.IsBatchTranslate ? default(TgtFileTypeForPdfOrImage) : StaticService.CacheService.Current.TranslateSelectFileType,
                    srcLanguageType = sourceLang,
                    tgtLanguageType = targetLang,
                    IsBilingual = IsDoubleLang,
                    isSentence = IsBeforePagrah,
                    IsDebug = StaticService.CacheService.Current.IsDebug,
                    translateMode = GetTranslateMode(),
                    splitPages = StaticService.CacheService.Current.IsBatchTranslate ? null : StaticService.CacheService.Current.SplitPages,
                    token = cancelTokenSourceAgain.Token,
                    RunMode = StaticService.CacheService.Current.IsAdminDebug ? RunMode.AdminDebug : StaticService.CacheService.Current.IsDebug ? RunMode.Debug : RunMode.Default,
                    BilingualType = GetEBilingualType()
                };
                LogRequest("MergeTranslateFileAsync Again", requestAgain.ToString());
                // The error callback clears istransok, so any failure that reaches it makes
                // TransAgain return null.
                targetPath = await this.ExecuteRequestHandleAsync(ClientManager.MergeTranslateFileAsync(
                       new Core.ClientService.Client.TranslateParam
                       {
                           MessageId = requestAgain.messageId,
                           IsDetectSrcLanguage = requestAgain.isDetectSrcLanguage,
                           SrcFullPath = requestAgain.srcFullPath,
                           TgtDir = requestAgain.tgtDir,
                           TgtFileTypeForPdfOrImage = requestAgain.tgtFileTypeForPdfOrImage,
                           SrcLanguageType = requestAgain.srcLanguageType,
                           TgtLanguageType = requestAgain.tgtLanguageType,
                           BilingualType = requestAgain.BilingualType,
                           EngineType = null,
                           RunMode = requestAgain.RunMode,
                           TranslateMode = requestAgain.translateMode,
                           SplitPages = requestAgain.splitPages,
                           PreviousPages = null
                       }, TranslateProgress, splitCount, splitFileTranslated, requestAgain.token), nameof(ClientManager.MergeTranslateFileAsync),
                        (e) =>
                        {
                            istransok = false;
                            // In a batch, the error is only logged, and the caller adds the file
                            // to FailedBatchFiles when null comes back. For a single file, a
                            // timeout or a cancel is shown as a message, and any other error is
                            // rethrown after the failure cleanup.
                            if (_isBatch)
                            {
                                LogException($"MergeTranslateFileAsync,{e.Message}", e);
                            }
                            else
                            {
                                if (e is TimeoutException)
                                {
                                    LogException($"MergeTranslateFileAsync,{e.Message}", e);
                                    HandleTransFailed(e);
                                    RequestViewHelper.Info(LangHelper.Language.StringError_TranslateTimeOut);

                                }
                                else if (e is OperationCanceledException || e is TaskCanceledException)
                                {
                                    LogException($"MergeTranslateFileAsync,{e.Message}", e);
                                    HandleTransFailed();
                                    RequestViewHelper.Info(LangHelper.Language.StringMsg_CancelTranslateSuccessed);

                                }
                                else
                                {
                                    LogException($"MergeTranslateFileAsync,{e.Message}", e);
                                    HandleTransFailed(e);
                                    e.ThrowOriginal();
                                }
                            }

                        });
                return istransok ? targetPath : null;
            };


            try
            {

                // First request, using cancelTokenSource's token. Its progress and split callbacks
                // run the lambdas above, and a success leaves the result path in targetPath for
                // the outcome steps after the catch.
                targetPath = await ClientManager.MergeTranslateFileAsync(
                new Core.ClientService.Client.TranslateParam
                {
                    MessageId = request.messageId,
                    IsDetectSrcLanguage = request.isDetectSrcLanguage,
                    SrcFullPath = request.srcFullPath,
                    TgtDir = request.tgtDir,
                    TgtFileTypeForPdfOrImage = request.tgtFileTypeForPdfOrImage,
                    SrcLanguageType = request.srcLanguageType,
                    TgtLanguageType = request.tgtLanguageType,
                    BilingualType = request.BilingualType,
                    EngineType = null,
                    RunMode = request.RunMode,
                    TranslateMode = request.translateMode,
                    SplitPages = request.splitPages,
                    PreviousPages = null
                }, TranslateProgress, splitCount, splitFileTranslated, request.token);
            }
            catch (Exception exception)
            {
                // The service reports that the file is in another language. The detected language
                // must be one of the user's cached flags, matched by LangCode against the enum's
                // name; if none matches, the run fails and ends here.
                if (exception is FaultException<SourceLanguageIsWrongException> f)
                {
                    isHandledError = true;
                    var isok = false;
                    Lib.Log.Log.Info($"exception.Detail.DetectedLanguageType.ToString()->{f.Detail.DetectedLanguageType.ToString()}");
                    var DetectedLang = StaticService.CacheService.Current.Flags.FirstOrDefault(t => t.LangCode == f.Detail.DetectedLanguageType.ToString());
                    if (DetectedLang == null)
                    {
                        RequestViewHelper.Info(LangHelper.Language.StringError_DetectNotLanguageInUserLanguages);
                        LogException($"MergeTranslateFileAsync StringError_DetectNotLanguageInUserLanguages{exception.Message}", exception);
                        HandleTransFailed();
                        return;
                    }
                    LogResult(nameof(ClientManager.MergeTranslateFileAsync), $"检测到的语言为：{DetectedLang.LangCode}");
                    // Sets the display name on the cached flag entry itself; the confirm text
                    // below uses it.
                    DetectedLang.Name = DetectedLang.LangCode.ToLangString(ToLangType.Translate);
                    // The retry translates from the detected language.
                    sourceLang = f.Detail.DetectedLanguageType;
                    if (!isBatch)
                    {
                        var text = string.Format(LangHelper.Language.StringMsg_CheckTranslateLangResult, DetectedLang.Name);
                        // Asks the user whether to translate from the detected language. The first
                        // callback runs the retry and completes the run on a non-empty result. The
                        // second callback fails the run unless isok shows that the retry was
                        // already started.
                        RequestViewHelper.Confirm(text, async () =>
                        {
                            isok = true;
                            Console.WriteLine("再次翻译 MergeTranslateFileAsync", "语言;");
                            LogRequest("再次翻译 MergeTranslateFileAsync", $"语言：{DetectedLang.LangCode}");
                            Console.WriteLine("   TransAgain2");
                            targetPath = await TransAgain(isBatch);
                            if (!string.IsNullOrEmpty(targetPath))
                            {
                                TransComplete(targetPath, request.srcFullPath);
                            }
                        },
                              () =>
                              {
                                  if (!isok)
                                  {
                                      LogException($"MergeTranslateFileAsync User Cancel Opreation{exception.Message}", exception);
                                      HandleTransFailed();
                                  }
                              }
                              );
                    }
                    else
                    {
                        // In a batch the detected language is accepted without asking, so an
                        // unattended batch does not stop for input. The common "next file" step
                        // below then moves the batch on.
                        Console.WriteLine("   TransAgain2");
                        targetPath = await TransAgain(isBatch);
                        // A retry that returns null counts the file as failed.
                        if (string.IsNullOrEmpty(targetPath))
                            FailedBatchFiles.Add(request.srcFullPath);
                    }
                }
                else if (exception is TimeoutException)
                {
                    // A timeout ends a single-file run with a message. In a batch, the file is
                    // recorded as failed, its local event is marked Failed because the exception
                    // is set, and the batch goes on.
                    LogResult(nameof(ClientManager.MergeTranslateFileAsync), $"Failed ：{DateTime.Now.ToString("HH:mm:ss fff ->") + exception.Message}");
                    isHandledError = true;
                    LogException($"MergeTranslateFileAsync,{exception.Message}", exception);
                    if (!isBatch)
                    {
                        HandleTransFailed(exception);
                        RequestViewHelper.Info(LangHelper.Language.StringError_TranslateTimeOut);
                    }
                    else
                    {
                        FailedBatchFiles.Add(request.srcFullPath);
                        LocalClientService.CancelOrFailedLocalEvent(exception != null ? "Failed" : "Canceled", "Translate", exception);
                    }
                }
                else if (exception is OperationCanceledException || exception is TaskCanceledException)
                {
                    LogException($"MergeTranslateFileAsync,{exception.Message}", exception);
                    if (!isBatch)
                    {
                        HandleTransFailed();
                        RequestViewHelper.Info(LangHelper.Language.StringMsg_CancelTranslateSuccessed);
                    }
                    else if (IsSkipToTranslate)
                    {
                        // A skip ends only this file: it counts as not translated, and the batch
                        // goes on below with the next file.
                        FailedBatchFiles.Add(request.srcFullPath);
                        LocalClientService.CancelOrFailedLocalEvent("Canceled", "Translate", null);
                    }
                    else
                    {
                        // Files from BatchIndex on, the current one included, count as canceled.
                        // With 10 files, BatchIndex 4 and 1 failure, that gives 6 canceled, 1 not
                        // translated, and 10 - 1 - 6 = 3 translated.
                        var nosuccessedCount = FailedBatchFiles.Count;
                        var cancelcount = BatchFiles.Length - BatchIndex;
                        var successedCount = BatchFiles.Length - nosuccessedCount - cancelcount;
                        HandleTransFailed();
                        string text = string.Format(LangHelper.Language.StringCode_Successed, successedCount, nosuccessedCount, cancelcount);
                        RequestViewHelper.Info(text);
                        // Returns before the next-file step, so no further file is started.
                        return;
                    }
                }
                else
                {
                    // Any other error. For a single file, the run is failed and the error rethrown
                    // to the caller. In a batch, the file is logged and recorded as failed and the
                    // batch goes on, except that a missing-session fault fails the run and
                    // rethrows.
                    isNetCancel = true;
                    if (!isBatch)
                    {
                        HandleTransFailed(exception);
                        exception.ThrowOriginal();
                    }
                    else
                    {
                        LogException($"MergeTranslateFileAsync,{exception.Message}", exception);
                        LocalClientService.CancelOrFailedLocalEvent(exception != null ? "Failed" : "Canceled", "Translate", exception);
                        FailedBatchFiles.Add(request.srcFullPath);
                        if (exception is FaultException<SessionDoNotExistException> sessionEx)
                        {
                            HandleTransFailed(exception);
                            exception.ThrowOriginal();
                        }
                    }
                }
            }
            Console.WriteLine($"   TransComplete(targetPath, request.srcFullPath);");
            // A disconnect reported during the request wins over every other outcome, for single
            // files and batches alike. The failure cleanup also clears the batch fields, so no
            // next file starts.
            if (IsNetDisconnected)
            {
                HandleTransFailed(new Exception("Server Disconnected!"));
                RequestViewHelper.Info(LangHelper.Language.StringError_CommunicationException);
                return;
            }
            else if (!isHandledError && !cancelTokenSource.Token.IsCancellationRequested && !isNetCancel && !isBatch)
            {
                TransComplete(targetPath, request.srcFullPath);
            }
            else if (isBatch)
            {
                if (!IsBatchEnd)
                {
                    Lib.Log.Log.Info($"Batch Translate Next!");
                    // A successful batch file is recorded as a local success here, before the
                    // index moves on.
                    if (!string.IsNullOrEmpty(targetPath))
                    {
                        LocalClientService.SuccessedLocalEvent(targetPath, sourcePath, "Translate");
                        MessageBase.NotifyObject("UpdateBatchFiles", ((BatchIndex, "Successed")));
                    }
                    else
                    {
                        // The skip flag stays set until the next run clears it, so here it still
                        // tells a skipped file from a failed one.
                        MessageBase.NotifyObject("UpdateBatchFiles", ((BatchIndex, IsSkipToTranslate ? "Canceled" : "Failed")));
                    }
                    BatchIndex++;
                    MessageBase.Notify("HandleBatchTranslate");
                    MessageBase.NotifyObject("ScrollToBatch", BatchIndex);
                }
                else
                {
                    // Last file: the summary shows translated over total and the failed count,
                    // then the failed paths one per line. For example, 5 files with 2 failures
                    // show "3 / 5" and 2.
                    Lib.Log.Log.Info($"Batch Translate End!");
                    MessageBase.Notify("BatchTranslateEnd");
                    if (FailedBatchFiles != null && FailedBatchFiles.Any())
                    {
                        string failedfiles = string.Format(LangHelper.Language.StringLabel_FilesTranslateComplete, $"{BatchFiles.Length - FailedBatchFiles.Count} / { BatchFiles.Length}", FailedBatchFiles.Count);

                        RequestViewHelper.Info(failedfiles + string.Join("\r\n", FailedBatchFiles));
                    }
                    if (string.IsNullOrEmpty(targetPath))
                    {
                        MessageBase.NotifyObject("UpdateBatchFiles", ((BatchIndex, IsSkipToTranslate ? "Canceled" : "Failed")));
                    }
                    else
                    {
                        MessageBase.NotifyObject("UpdateBatchFiles", ((BatchIndex, "Successed")));
                    }
                    // After a batch, the completion screen for the last file opens only if that
                    // file produced a result and nothing failed, canceled or was being canceled;
                    // else the batch ends without it.
                    if (!string.IsNullOrEmpty(targetPath)
                        && !cancelTokenSource.Token.IsCancellationRequested && !isNetCancel && !IsCanceling)
                    {
                        TransComplete(targetPath, request.srcFullPath);
                    }
                    else
                    {
                        HandleBatchTransEndFailed();
                    }
                }
            }
        }

        /// <summary>
        /// Shows the split notice with the part count, then hides it again after a delay of 10
        /// through PrismAsyncHelper.
        /// </summary>
        public void ShowAutoSplitMessage()
        {
            SplitMessage = string.Format(LangHelper.Language.StringLabel_FileTooLarge, SplitCount);
            ShowSplitMessage = true;
            PrismAsyncHelper.DelayAction(() =>
            {
                ShowSplitMessage = false;
            }, 10);
        }

        private void ShowBatchInfo(int batchIndex)
        {
            SplitMessage = $"{batchIndex}/{BatchFiles.Length}";
            ShowSplitMessage = false;
            ShowSplitMessage = true;
            PrismAsyncHelper.DelayAction(() =>
            {
                ShowSplitMessage = false;

            }, 20);
        }

        /// <summary>
        /// Final step of a successful run. It derives the file type from the result's extension, so
        /// targetPath must not be null. It then broadcasts the status, refreshes counters and file
        /// lists, resets the cache flags and batch fields, and records the local success. In corner
        /// mode only the ToMenuUI message is sent; otherwise the view also switches to the file
        /// menu.
        /// </summary>
        private void TransComplete(string targetPath, string sourcePath)
        {
            StaticService.CacheService.Current.IsBatchTranslate = false;
            LogResult(nameof(ClientManager.MergeTranslateFileAsync), $"targetPath :{targetPath}");
            // GetFileType receives a lowercased extension: "report.DOCX" gives ".docx" and so
            // Word, while an unknown extension gives null.
            var fileType = GetFileType(System.IO.Path.GetExtension(targetPath).ToLower());
            MessageBase.NotifyObject("UpdateTranslateStatus", false);
            MessageBase.NotifyObject("UpdateTranslateFileType", fileType);
            MessageBase.NotifyObject("UpdateTranslatePercent", fileType.ToString());
            MessageBase.NotifyObject("UpdateTranslateFileName", targetPath);
            MessageBase.Notify("UpdateLeftWordsCount");
            MessageBase.Notify("UpdateFileLibs");
            MessageBase.Notify("ToMenuUI");
            if (!IsCorner)
                ToMenuFileCommand.Execute(fileType);
            MessageBase.Notify("PlaySound");
            CurrentPercent = "0";
            SplitCount = 0;
            SplitChildPercent = 0;
            StaticService.CacheService.Current.SplitPages = null;
            StaticService.CacheService.Current.IsTranslating = false;
            MessageBase.Notify("UpdateLockStatus");
            IsCanceling = false;
            BatchIndex = 0;
            BatchFiles = null;
            FailedBatchFiles = null;
            ShowSplitMessage = false;
            LocalClientService.SuccessedLocalEvent(targetPath, sourcePath, "Translate");
            MessageBase.Notify("UpdateLockStatus");
        }

        /// <summary>
        /// Common end of a failed or canceled run: it resets the cache flags, percent and batch
        /// fields and returns to the menu. A null ex logs and records the run as Canceled; any
        /// exception records it as Failed.
        /// </summary>
        private void HandleTransFailed(Exception ex = null)
        {
            StaticService.CacheService.Current.IsBatchTranslate = false;
            StaticService.CacheService.Current.SplitPages = null;
            StaticService.CacheService.Current.IsTranslating = false;
            MessageBase.Notify("UpdateLockStatus");
            SplitCount = 0;
            SplitChildPercent = 0;
            CurrentPercent = "0";
            TranslateProgress = null;
            ToMenuCommand.Execute(null);

            MessageBase.NotifyObject("UpdateTranslateStatus", false);
            IsCanceling = false;
            LogResult(nameof(ClientManager.MergeTranslateFileAsync), ex != null ? "Failed~!" : "Canceled!!");
            LocalClientService.CancelOrFailedLocalEvent(ex != null ? "Failed" : "Canceled", "Translate", ex);
            BatchIndex = 0;
            BatchFiles = null;
            FailedBatchFiles = null;
            ShowSplitMessage = false;
        }

        /// <summary>
        /// Batch-end reset used when the last file gave no result or was canceled. It makes the
        /// same resets as HandleTransFailed but writes no result log and records no local event.
        /// </summary>
        private void HandleBatchTransEndFailed()
        {
            StaticService.CacheService.Current.IsBatchTranslate = false;
            StaticService.CacheService.Current.SplitPages = null;
            StaticService.CacheService.Current.IsTranslating = false;
            MessageBase.Notify("UpdateLockStatus");
            SplitCount = 0;
            SplitChildPercent = 0;
            CurrentPercent = "0";
            TranslateProgress = null;
            ToMenuCommand.Execute(null);

            MessageBase.NotifyObject("UpdateTranslateStatus", false);
            IsCanceling = false;
            BatchIndex = 0;
            Lib.Log.Log.Info($"HandleBatchTransEndFailed!");

            BatchFiles = null;
            FailedBatchFiles = null;
            ShowSplitMessage = false;
        }
        /// <summary>
        /// Set by the UpdateIsCorner message; TransComplete skips the file menu while it is true.
        /// </summary>
        private bool IsCorner { get; set; }
        /// <summary>
        /// Set when a cancel message carries a bool; each run clears it when it starts.
        /// </summary>
        private bool IsSkipToTranslate { get; set; }

        /// <summary>
        /// Registers the message handlers for batch continuation, external stops, cancel and
        /// disconnect; until this runs, none of those messages reaches the instance.
        /// </summary>
        public override void InitAggs()
        {
            base.InitAggs();
            MessageReceiver.MessageReceive(this, "UpdateIsCorner", (Arg) =>
            {
                // bool.Parse accepts only "True" or "False", in any letter case, so any other
                // argument text throws.
                IsCorner = bool.Parse(Arg.ToString());
            });
            // HandleTransAction has advanced BatchIndex: the batch goes on with that file.
            MessageReceiver.MessageReceive(this, "HandleBatchTranslate", async (Arg) =>
            {
                await HandleTransAction(BatchFiles[BatchIndex], TargetPath, SourceLang, TargetLang, true);
            });
            MessageReceiver.MessageReceive(this, "RestartToStopTranslate", (Arg) =>
            {
                // A non-null exception makes this stop count as Failed in the log and in the local
                // event.
                HandleTransFailed(new Exception("RestartToStopTranslate"));
            });

            MessageReceiver.MessageReceive(this, "CancelTranslate", arg =>
            {

                Lib.Log.Log.Info($"CancelTranslate->cancelTokenSource.Cancel");
                // A bool argument of either value marks a skip, so in a batch only the current
                // file ends and the next one starts. Any other argument cancels the whole batch.
                if (arg is bool)
                    IsSkipToTranslate = true;
                // Both sources are canceled because the running request may be either the first
                // one or the retry.
                cancelTokenSource.Cancel();
                cancelTokenSourceAgain.Cancel();
                IsCanceling = true;
            });
            // Canceling here makes the request end, and IsNetDisconnected then makes
            // HandleTransAction report a connection error instead of a cancel. Each run clears the
            // flag when it starts.
            MessageReceiver.MessageReceive(this, "NetDisConnected", arg =>
            {
                Lib.Log.Log.Info($"NetDisConnected->Translating！！");
                cancelTokenSource.Cancel();
                cancelTokenSourceAgain.Cancel();
                this.IsCanceling = true;
                this.IsNetDisconnected = true;
            });
        }

        /// <summary>
        /// Maps a lowercased extension to a file type. Any extension containing "htm", such as
        /// ".html", gives Html; anything else not listed, or null, gives null.
        /// </summary>
        private TransFileType? GetFileType(string fileType)
        {
            TransFileType? type = null;
            switch (fileType)
            {
                case ".txt":
                    type = TransFileType.Text; break;
                case ".doc":
                case ".docx":
                    type = TransFileType.Word;
                    break;
                case ".ppt":
                case ".pptx":
                    type = TransFileType.PowerPoint;
                    break;
                case ".xls":
                case ".xlsx":
                    type = TransFileType.Excel;
                    break;
                case ".pdf":
                    type = TransFileType.Pdf;
                    break;
                case ".odt":
                    type = TransFileType.OpenDocument;
                    break;
                default:
                    // The null check covers a null extension, which the switch sends to default.
                    if (fileType != null && fileType.ToLower().Contains("htm"))
                        type = TransFileType.Html;
                    break;
            }
            return type;
        }
    }
}
