/*
 * Sets up the memories-and-files view model and subscribes it to app-wide messages. The
 * constructor calls InitVars, InitCommand and InitRequest in that order, and InitAggs registers
 * handlers by message name on MessageReceiver. Those handlers reload memory and file menus,
 * language lists, remaining words and the bilingual layout choice after settings or language
 * change. They also run find and replace over the shown file pairs, sharing the FindLine position
 * between them and copying saved edits into MainListsFileClone. Small helpers map cache enums onto
 * service enums and build the "count->names" summaries for the secret and file-type filters.
 */
using Client.Common.Base;
using Client.Common.ViewModel;
using Client.Controls.Base;
using Client.MapModels;
using Client.Modules.Components.LocalHelper;
using Client.Modules.Components.Models;
using Client.Service.LocalService;
using Client.Service.StaticService;
using Client.Service.WcfService;
using Prism.Interactivity.InteractionRequest;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Input;
using Client.EntityModels.Login;
using Core.ClientService.Model;
using Core.Model;
using Microsoft.Win32;
using System.Collections;
using System.Reactive.Concurrency;
using System.Reactive.Subjects;
using Core.ClientService.DataContract;
using SecretLevel = Client.Controls.Base.SecretLevel;
using TranslateMode = Core.Model.TranslateMode;

namespace Client.Modules.Components.ViewModels
{
    using static System.Net.Mime.MediaTypeNames;

    public partial class MemoriesAndFilesViewModel : ViewModelBase, IInteractionRequestAware
    {
        /// <summary>
        /// InitVars reads the cache and the local dictionary table, so the user and offline flags
        /// must already be cached when the view model is built; InitRequest creates the interaction
        /// requests the view binds to.
        /// </summary>
        public MemoriesAndFilesViewModel()
        {
            InitVars();
            InitCommand();
            InitRequest();
        }

        #region Vars

        /// <summary>
        /// Used here to read the "FileTranslateMode" dictionary value, both at start and whenever
        /// that mode changes.
        /// </summary>
        public LocalClientService LocalClientService = new LocalClientService();
        private string _CountryRegion = "China";
        private PageInfoVModel _memoryItemsPage = new PageInfoVModel();
        /// <summary>
        /// The default custom range runs from construction time to one day later; both ends are
        /// taken once, when the instance is created.
        /// </summary>
        private DateTime? _MemoryItemDateTo = DateTime.Now.AddDays(1);
        private DateTime? _MemoryItemDateFrom = DateTime.Now;
        /// <summary>
        /// Starts on the all-dates filter, matching _AllDateChecked being true.
        /// </summary>
        private MemoryDateType? _MemoryDateType = Modules.Components.ViewModels.MemoryDateType.All;
        private bool _AllDateChecked = true;
        private bool _canExportFileItmes = true;
        private bool _canImportToMemory = true;
        private bool _IsExpandLeft = true;
        /// <summary>
        /// Recomputed to 1 or 2 by InitVars and by the FileTranslateMode handler; 1 means the mode
        /// needs no source item.
        /// </summary>
        private int _OtherItemsCount = 1;
        private PageInfoVModel _fileLibPage = new PageInfoVModel();

        #endregion Vars

        #region Bind Property

        /// <summary>
        /// The getter reloads the backing field from the cached file lib on every read and gives an
        /// empty string when none is cached, so a value set here lasts only until the next read.
        /// </summary>
        public string FileItemSourceName
        {
            get { return (_FileItemSourceName = CacheService.Current.FileLib == null ? "" : CacheService.Current.FileLib.ItemSource); }
            set
            {
                _FileItemSourceName = value;
                RaisePropertyChanged("FileItemSourceName");
            }
        }

        /// <summary>
        /// Same as FileItemSourceName but reads the cached file lib's ItemTarget.
        /// </summary>
        public string FileItemTargetName
        {
            get { return (_FileItemTargetName = CacheService.Current.FileLib == null ? "" : CacheService.Current.FileLib.ItemTarget); }
            set
            {
                _FileItemTargetName = value;
                RaisePropertyChanged("FileItemTargetName");
            }
        }

        public MenuInfoVModel DomainCBModel
        {
            get => _domainCBModel;
            set
            {
                _domainCBModel = value;
                RaisePropertyChanged("DomainCBModel");
            }
        }

        public ObservableCollection<MenuInfoVModel> DomainModels
        {
            get => _domainModels;
            set
            {
                _domainModels = value;
                RaisePropertyChanged("DomainModels");
            }
        }

        public int AddedFileCount
        {
            get { return _AddedFileCount; }
            set
            {
                _AddedFileCount = value;
                RaisePropertyChanged("AddedFileCount");
            }
        }

        public int FileItemIndex
        {
            get { return _fileItemIndex; }
            set
            {
                _fileItemIndex = value;
                RaisePropertyChanged("FileItemIndex");
            }
        }

        public ObservableCollection<SearchDateVModel> SearchDates
        {
            get { return _SearchDateVModels; }
            set
            {
                _SearchDateVModels = value;
                RaisePropertyChanged("SearchDates");
            }
        }

        #endregion Bind Property

        #region Commands

        public RelayCommand ToNewFileMenusCommand { get; set; }
        public RelayCommand ToFilesTranslateCommand { get; set; }
        public RelayCommand CancelExportCommand { get; set; }
        public RelayCommand DeleteFileLibsCommand { get; set; }
        public RelayCommand SearchLocalFileItemsCommand { get; set; }
        public RelayCommand ExportMutilFilesCommand { get; set; }
        public RelayCommand ExportFileItemsCommand { get; set; }
        public RelayCommand SaveFileItemCommand { get; set; }
        public RelayCommand HandleChatAddressCommand { get; set; }
        public RelayCommand RefrenshMemoryLibCommand { get; set; }
        public RelayCommand RefrenshFileLibCommand { get; set; }
        public RelayCommand CreateTranslatedEditUrlCommand { get; set; }

        public RelayCommand MemoryMenuChnagedCommand { get; set; }

        /// <summary>
        /// Each read builds a new command that shows a please-wait notice, and the setter discards
        /// what it is given, so binding can't replace it.
        /// </summary>
        public RelayCommand HelpCommand { get => new RelayCommand(() => RequestViewHelper.Info(LangHelper.Language.StringMsg_PleaseWait)); set { } }

        public RelayCommand ToLineCommand { get; set; }
        public RelayCommand SaveToMemoryCommand { get; set; }
        public RelayCommand SelectedValueChangedCommand { get; set; }
        public RelayCommand ChangeMemoryMenuCommand { get; set; }
        public RelayCommand ChangeFileMenuCommand { get; set; }
        public RelayCommand FileLibCheckedCommand { get; set; }
        public RelayCommand SaveMemoryItemCommand { get; set; }
        public RelayCommand SaveLeftMemoryItemCommand { get; set; }
        public RelayCommand SaveRightMemoryItemCommand { get; set; }
        public RelayCommand LostLeftMemoryItemCommand { get; set; }
        public RelayCommand LostRightMemoryItemCommand { get; set; }
        public RelayCommand ShowNewMemoryCommand { get; set; }
        public RelayCommand ShowSampleFileCommand { get; set; }
        public RelayCommand ImportSigleFileToMemoryCommand { get; set; }
        public RelayCommand QueryMemoryItemsCommand { get; set; }
        public RelayCommand QueryFileItemsCommand { get; set; }
        public RelayCommand QueryFileLibsCommand { get; set; }
        public RelayCommand HandleMemoryToDisplayCommand { get; set; }
        public RelayCommand HandleFileToDisplayCommand { get; set; }
        public RelayCommand Rencent7DateCommand { get; set; }
        public RelayCommand AllDateCommand { get; set; }
        public RelayCommand CustomDateCommand { get; set; }
        public RelayCommand EnsureCustomDateCommand { get; set; }
        public RelayCommand ShowNewSentencePairCommand { get; set; }
        public RelayCommand ShowFindAndReplaceCommand { get; set; }
        public RelayCommand UpdateDoubleLangCommand { get; set; }
        public RelayCommand UpdateCheckedAllMemoryItemsCommand { get; set; }
        public RelayCommand UpdateCheckedAllFileItemsCommand { get; set; }
        public RelayCommand UpdateCheckedAllFileLibsCommand { get; set; }
        public RelayCommand DeleteMemoryItemsCommand { get; set; }
        public RelayCommand ResetSearchMemoryItemsConditionCommand { get; set; }
        public RelayCommand ResetSearchFileItemsConditionCommand { get; set; }
        public ICommand FilterUncheckedCommand { get; set; }
        public ICommand FilterCheckedCommand { get; set; }
        public ICommand FilterSelectedCommand { get; set; }
        public ICommand SetSecretCommand { get; set; }
        public ICommand SecretSortCommand { get; set; }
        public ICommand FileTypeUncheckedCommand { get; set; }
        public ICommand FileTypeCheckedCommand { get; set; }
        public ICommand FileTypeSelectedCommand { get; set; }

        #endregion Commands

        #region RequestEvent

        /// <summary>
        /// Both requests stay null until InitRequest runs in the constructor.
        /// </summary>
        public InteractionRequest<ICallBackNotification> CallNewSentencePairRequest { get; set; }
        public InteractionRequest<ICallBackNotification> CallFindReplaceRequest { get; set; }

        #endregion

        #region InitVars

        /// <summary>
        /// The title joins the user name and a localized label with a colon; InitAggs rebuilds it
        /// the same way when the language changes.
        /// </summary>
        private void InitVars()
        {
            MFTitle = CacheService.Current.User.UserName + ":" + LangHelper.Language.StringLabel_CloudAndHistoryFile;
            IsOffVersion = CacheService.Current.IsOffVersion;
            var fileTranslateMode = LocalClientService.GetDicStrsTableData("FileTranslateMode");
            // Any mode other than NoNeedSource counts as needing two items; for example,
            // NoNeedSource gives 1 and every other value gives 2.
            OtherItemsCount = fileTranslateMode.ToEnum<LocalHelper.LocalHelper.FileTranslateMode>() == LocalHelper.LocalHelper.FileTranslateMode.NoNeedSource ? 1 : 2;
            // Secret levels and file-type filters exist only when the client is offline and its
            // offline type is WH; otherwise Secrets, SecretsFilters and FileTypeModels are never
            // set here.
            IsWHOffVersion = CacheService.Current.IsOffVersion && CacheService.Current.OffType == OffType.WH;
            if (IsWHOffVersion) InitSecrets();
        }

        /// <summary>
        /// 初始化密级列表
       /// </summary>
        private void InitSecrets()
        {
            // Lists every SecretLevel except No; the query is lazy, so each of the two collections
            // below runs it again from the start.
            IEnumerable<SecretLevel> values = Enum.GetValues(typeof(SecretLevel))
                .OfType<SecretLevel>().Where(x => x != SecretLevel.No);
            Secrets = new ObservableCollection<LangModel>(values.Select(x => x.GetLangModel()));
            SecretsFilters = new ObservableCollection<LangModel>(values.Select(x => x.GetLangModel()));
            FileTypeModels = new ObservableCollection<FileTypeVModel>(GetFileTypeModels());
        }

        private void InitRequest()
        {
            CallNewSentencePairRequest = new InteractionRequest<ICallBackNotification>();
            CallFindReplaceRequest = new InteractionRequest<ICallBackNotification>();
        }

        #endregion

        #region SubscribeProperty

        /// <summary>
        /// Each handler is keyed by a message name string, and several of them await service calls,
        /// so their UI updates land when those calls finish.
        /// </summary>
        public override void InitAggs()
        {
            // Recomputes the item count from the stored mode; if the third area is open and only
            // one item is now needed, it asks for the other main page to be shown.
            MessageReceiver.MessageReceive(this, "FileTranslateModeChanged", (arg) =>
            {
                var fileTranslateMode = LocalClientService.GetDicStrsTableData("FileTranslateMode");
                OtherItemsCount = fileTranslateMode.ToEnum<LocalHelper.LocalHelper.FileTranslateMode>() == LocalHelper.LocalHelper.FileTranslateMode.NoNeedSource ? 1 : 2;
                if (IsExpand3 && OtherItemsCount == 1)
                {
                    MessageBase.NotifyObject("ShowMemoriesAndFiles", ShowMainType.OtherMianPage);
                }
            });
            MessageReceiver.MessageReceive(this, "UpdateLangMenusMF", (Arg) =>
            {
            });
            // Hiding the left menus switches the page to split mode; ShowLeftMenus below reverses
            // both flags.
            MessageReceiver.MessageReceive(this, "HideLeftMenus", (Arg) =>
            {
                IsSplit = true;
                IsExpandLeft = false;
            });
            MessageReceiver.MessageReceive(this, "ShowLeftMenus", (Arg) =>
            {
                IsSplit = false;
                IsExpandLeft = true;
            });
            // Reloads the memory menus when another part of the app announces changed memory libs;
            // the same message is sent after a replace.
            MessageReceiver.MessageReceive(this, "UpdateMemoryLibs", async (Arg) =>
            {
                await GetMemoryMenus(false);
            });
            MessageReceiver.MessageReceive(this, "UpdateFileLibs", async (Arg) =>
            {
                await GetFileMenus();
            });
            // Only the remaining-words text is refreshed here; the due date is refreshed on a
            // language change.
            MessageReceiver.MessageReceive(this, "UpdateLeftWordsCount", async (Arg) =>
            {
                UserWord word = await GetLeftWordsCount();
                RemainWordsCount = word.RemainWords.ToString();
            });
            MessageReceiver.MessageReceive(this, "UpdateLangMenusMF", async (Arg) =>
            {
                // The source and target codes are kept before GetFlags rebuilds the language
                // lists, then each side is picked again by tag; FirstOrDefault leaves a side null
                // if its code is no longer listed.
                if (SourceLangCBModel!=null&& TargetLangCBModel!=null)
                {
                    var sourceCode = SourceLangCBModel.Tag.ToString();
                    var targetCode = TargetLangCBModel.Tag.ToString();
                    await GetFlags();
                    SourceLangCBModel = LangLists.FirstOrDefault(x => x.Tag.ToString() == sourceCode);
                    TargetLangCBModel = LangLists2.FirstOrDefault(mo => mo.Tag.ToString() == targetCode);
                }
                // After the languages, it reloads the memory menus, the date label, the remaining
                // words, the due date and the domain lists so that their localized text follows
                // the new language.
                await GetMemoryMenus(false);
                UpdateMemorySearchDateStr();
                UserWord word = await GetLeftWordsCount();
                RemainWordsCount = word.RemainWords.ToString();
                // Gives an empty string when there is no due date, otherwise the date as
                // yyyy-MM-dd followed by the localized due label.
                DueDate = word.DateDue == null ? string.Empty : word.DateDue.Value.ToString("yyyy-MM-dd") + LangHelper.Language.StringLabel_Due;
                await InitDomainModel();
                await InitVersionDomains();
                // Raising change notices on existing items makes the bindings read their localized
                // SecretLevel, ItemSource and FileType text again without reloading the lists.
                if (FileMenuLists != null && FileMenuLists.Any())
                {
                    FileMenuLists.ToList().ForEach(X =>
                    {
                        X.RaisePropertyChanged("SecretLevel");
                        X.RaisePropertyChanged("ItemSource");
                    });
                }
                if (FileTypeModels != null && FileTypeModels.Any())
                {
                    FileTypeModels.ToList().ForEach(X =>
                    {
                        X.RaisePropertyChanged("FileType");
                    });
                }
                MFTitle = CacheService.Current.User.UserName + ":" + LangHelper.Language.StringLabel_CloudAndHistoryFile;
                // SecretsFilters exists only in the WH offline version, hence the guard.
                if (IsWHOffVersion) SecretsFilters.ToList().ForEach(X => X.RaisePropertyChanged("Name"));
            });

            MessageReceiver.MessageReceive(this, "UpdateIsDoubleLang", (Arg) =>
            {
                // Convert.ToBoolean accepts "True" or "False" in any case and throws a
                // FormatException for other text.
                IsDoubleLang = Convert.ToBoolean(Arg.ToString());

                // Picks the item matching the cached layout only if one exists; Single still
                // throws if more than one item shares that layout.
                if (DoubleLangItems.Any(x => x.DoubleLangEnum == CacheService.Current.DoubleLangEnum))
                {
                    DoubleLangItem = DoubleLangItems.Single(x => x.DoubleLangEnum == CacheService.Current.DoubleLangEnum);
                    DoubleLangItem.IsChecked = true;
                }
            });
            MessageReceiver.MessageReceive(this, "SetMemoriesAndFilesLoaded", (Arg) =>
            {
                LoadedAction();
            });
            MessageReceiver.MessageReceive(this, "UpdateMenuDoubleLang", (Arg) =>
            {
                // Only the layout just chosen stays checked, and the menu shows its name.
                DoubleLangItems.ToList().ForEach(x => x.IsChecked = x.DoubleLangEnum == CacheService.Current.DoubleLangEnum);
                // Single needs exactly one checked item, so exactly one item must carry the cached
                // layout.
                DoubleLangItem = DoubleLangItems.Single(x => x.IsChecked);
            });
            MessageReceiver.MessageReceive(this, "NextFindVirtual", (Arg) =>
            {
                // Find next goes on from the pair it found last, round to the first, and the view
                // goes to the next pair holding the find box's text.
                var count = MainListsFile?.Count ?? 0;
                // With no pairs the loop does not run; otherwise it checks every line once,
                // starting just after FindLine and wrapping round.
                for (var i = 1; i <= count; i++)
                {
                    // With 5 pairs and FindLine 3 the lines checked are 4, 0, 1, 2, 3; with
                    // FindLine -1 they are 0 to 4.
                    var line = (FindLine + i) % count;
                    // Contains is ordinal and case-sensitive, so the find text must match exactly
                    // in the source or the target.
                    if (MainListsFile[line].Source.Contains(CacheService.Current.FindText) || MainListsFile[line].Target.Contains(CacheService.Current.FindText))
                    {
                        FindLine = line;
                        // The line index is sent as text for the view to scroll to.
                        MessageBase.Notify("ToFileLine", line.ToString());
                        return;
                    }
                }
            });
            MessageReceiver.MessageReceive(this, "ReplaceVirtual", async (Arg) =>
            {
                // Replace changes the target of the pair find next went to last, Replace All ("All")
                // each shown pair's target holding the find text; they are saved in one call and
                // then go on as an edited pair does.
                var find = CacheService.Current.FindText;
                // Any argument other than "All" keeps only the pair at FindLine, so before the
                // first find next (FindLine -1) nothing is replaced.
                var pairs = MainListsFile?.Where((x, i) => (Arg.ToString() == "All" || i == FindLine) && !string.IsNullOrEmpty(find) && x.Target.Contains(find)).ToList();
                if (!(pairs?.Count > 0))
                {
                    return;
                }
                // The server is updated first with the new targets; if this call throws, the loop
                // below does not run and the shown pairs keep their old text.
                await SaveFileItemAction(pairs.Select(x => new UpdateFileItem { Id = x.Id, TgtContent = x.Target.Replace(find, CacheService.Current.ReplaceText) }).ToList());
                foreach (var pair in pairs)
                {
                    // Replace changes every occurrence in the target; for example, "a b a" with
                    // find "a" and replace "c" becomes "c b c".
                    pair.Target = pair.Target.Replace(find, CacheService.Current.ReplaceText);
                    pair.Info = "UserMemoryLib";
                    MessageBase.NotifyObject("CommitSaveFileItem", pair);
                    // Each replaced pair is also added to the memory lib of the selected domain,
                    // which must be set.
                    await AddNewToMemoryLib(DomainCBModel.ID, pair.Source, pair.Target);
                }
                // Sent once after all pairs, so the memory menus reload a single time.
                MessageBase.Notify("UpdateMemoryLibs", "");
            });
            MessageReceiver.MessageReceive(this, "CommitSaveFileItem", (Arg) =>
            {
                // The local search starts again from the clone, so the saved pair goes there too.
                var saved = Arg as MFModel;
                // First throws if the saved pair's Id is not in the clone, and a non-MFModel
                // argument makes saved null.
                var item = MainListsFileClone.First(x => x.Id == saved.Id);
                item.Target = saved.Target;
                item.Info = saved.Info;
            });
        }
        #endregion

        #region EnumHepler

        /// <summary>
        /// Maps the cache's layout onto the same-named EBilingualType; OnLeft and any unlisted
        /// value fall back to None.
        /// </summary>
        private EBilingualType GetEBilingualType()
        {
            switch (CacheService.Current.DoubleLangEnum)
            {
                case DoubleLangEnum.None:
                    return EBilingualType.None;
                case DoubleLangEnum.CrossParagraphAndSourceFirst:
                    return EBilingualType.CrossParagraphAndSourceFirst;
                case DoubleLangEnum.CrossParagraphAndDestinationFirst:
                    return EBilingualType.CrossParagraphAndDestinationFirst;
                case DoubleLangEnum.CrossSentenceAndSourceFirst:
                    return EBilingualType.CrossSentenceAndSourceFirst;
                // The cache enum's member is spelled Destimation; it maps onto the Destination
                // member of EBilingualType.
                case DoubleLangEnum.CrossSentenceAndDestimationFirst:
                    return EBilingualType.CrossSentenceAndDestinationFirst;
                case DoubleLangEnum.CrossPageAndSourceFirst:
                    return EBilingualType.CrossPageAndSourceFirst;
                case DoubleLangEnum.CrossPageAndDestinationFirst:
                    return EBilingualType.CrossPageAndDestinationFirst;
                default:
                    return EBilingualType.None;
            }
        }

        /// <summary>
        /// Maps the cached translate mode onto the Core.Model enum member of the same name; any
        /// value not listed falls back to None.
        /// </summary>
        private TranslateMode GetTranslateMode()
        {
            switch (CacheService.Current.TranslateMode)
            {
                case Service.StaticService.TranslateMode.None:
                    return TranslateMode.None;
                case Service.StaticService.TranslateMode.ZuhuiK:
                    return TranslateMode.ZuhuiK;
                case Service.StaticService.TranslateMode.QianKun:
                    return TranslateMode.QianKun;
                default:
                    return TranslateMode.None;
            }
        }

        #endregion

        private MemoryLevelLibModel SelectedMemoryMenu { get; set; }

        /// <summary>
        /// The line of the shown file's pairs that find next went to last; -1 before the first.
        /// </summary>
        private int FindLine { get; set; } = -1;

        private bool IsDelMemoryItems { get; set; }

        /// <summary>
        /// Builds and stores a summary such as "2-&gt;A,B" for two checked levels named A and B, or
        /// "0-&gt;" when none is checked; SecretsFilters must already be set by InitSecrets.
        /// </summary>
        private string GetSecretCheckedInfo()
        {
            var checkedCount = SecretsFilters.Count(x => x.IsChecked);
            string secretsStr = string.Empty;
            if (SecretsFilters.Any(Z => Z.IsChecked))
            {
                secretsStr = string.Join(",", SecretsFilters.Where(Y => Y.IsChecked).Select(P => P.Name));
            }
            SecretFilterCheckedInfo = $"{checkedCount}->{secretsStr}";
            return SecretFilterCheckedInfo;
        }

        /// <summary>
        /// Works like GetSecretCheckedInfo over the file-type filters and stores the result in
        /// FileTypeFilterCheckedInfo.
        /// </summary>
        private string GetFileTypeCheckedInfo()
        {
            var checkedCount = FileTypeModels.Count(x => x.IsChecked);
            string fileTypesStr = string.Empty;
            if (FileTypeModels.Any(Z => Z.IsChecked))
            {
                fileTypesStr = string.Join(",", FileTypeModels.Where(Y => Y.IsChecked).Select(P => P.Name));
            }
            FileTypeFilterCheckedInfo = $"{checkedCount}->{fileTypesStr}";
            return FileTypeFilterCheckedInfo;
        }

        /// <summary>
        /// Refreshes both filter summaries, so both collections must exist, which InitSecrets sets
        /// up only in the WH offline version.
        /// </summary>
        private void GetFilterInfo()
        {
            GetFileTypeCheckedInfo();
            GetSecretCheckedInfo();
        }
    }
}
