/*
 * Holds the bindable state of a view that lists translation memory libraries, their bilingual
 * items, file libraries and file items, with filter, sort, paging, export and import state. Each
 * setter stores its field and raises PropertyChanged by a literal name, so renaming a property
 * means updating its string. MemoryDateType drives the date filter: its setter notifies
 * MemorySearchDateStr, and that getter recomputes MemoryItemDateFrom and MemoryItemDateTo before
 * returning the label. IsDateOpen resets those dates and the radio flags when the panel closes.
 * Choosing a MemoryCBModel starts an async fetch of the remaining word count and due date.
 */
#region using

using Client.Common;
using Client.Common.Base;
using Client.Common.ViewModel;
using Client.Controls.Base;
using Client.Controls.Controls;
using Client.MapModels;
using Client.Modules.Components.Models;
using Client.Service.LocalService;
using Core.ClientService.Client;
using Core.ClientService.Model;
using Core.Model;
using Lib.Log;
using Microsoft.Win32;
using NetRpc;
using Prism.Interactivity.InteractionRequest;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO.Compression;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using TMD = Client.Modules.Components.Models;
using static Client.Common.AsyncExtessions;
#endregion

namespace Client.Modules.Components.ViewModels
{
    public partial class MemoriesAndFilesViewModel : ViewModelBase, IInteractionRequestAware
    {
        #region 变量与属性

        /// <summary>
        /// Backing list for Secrets. Only replacing the whole collection raises the Secrets
        /// notification. Adding or removing items relies on ObservableCollection's own
        /// CollectionChanged events.
        /// </summary>
        private ObservableCollection<Models.LangModel> _Secrets;
        public RelayCommand OKCommand { get; private set; }
        public RelayCommand CancelCommand { get; private set; }
        /// <summary>
        /// Starts as an empty action, so invoking it before the interaction host assigns its own
        /// does nothing instead of throwing NullReferenceException.
        /// </summary>
        public Action FinishInteraction { get; set; } = new Action(() => {});
        public ObservableCollection<Models.LangModel> Secrets { get => _Secrets; set { _Secrets = value; RaisePropertyChanged("Secrets"); } }

        /// <summary>
        /// The setter casts the incoming INotification to ICallBackNotification. A notification
        /// that does not implement that interface throws InvalidCastException here, while null is
        /// stored as is.
        /// </summary>
        public INotification Notification { get => _notification; set => SetProperty(ref _notification, (ICallBackNotification)value); }
        private ICallBackNotification _notification;

        private ObservableCollection<MenuInfoVModel> _domainModels2;
        public ObservableCollection<MenuInfoVModel> DomainModels2 { get => _domainModels2; set { _domainModels2 = value; RaisePropertyChanged("DomainModels2"); } }

        private MenuInfoVModel _domainCBModel2;
        public MenuInfoVModel DomainCBModel2 { get => _domainCBModel2; set { _domainCBModel2 = value; RaisePropertyChanged("DomainCBModel2"); } }


        private string _LoginLogo;
        public string LoginLogo { get => _LoginLogo; set { _LoginLogo = value; RaisePropertyChanged("LoginLogo"); } }

        public string CountryRegion { get => _CountryRegion; set { _CountryRegion = value; RaisePropertyChanged("CountryRegion"); } }

        private string _dueDate;
        public string DueDate { get => _dueDate; set { _dueDate = value; RaisePropertyChanged("DueDate"); } }

        private string _memoryTitle;
        /// <summary>
        /// TM 列表名
        /// </summary>
        public string MemoryTitle { get => _memoryTitle; set { _memoryTitle = value; RaisePropertyChanged("MemoryTitle"); } }

        private string _fileTitle;
        /// <summary>
        /// 文件项列表名
        /// </summary>
        public string FileTitle { get => _fileTitle; set { _fileTitle = value; RaisePropertyChanged("FileTitle"); } }
        /// <summary>
        /// 需要显示的记忆项分页页码模型
        /// </summary>
        public PageInfoVModel MemoryItemsPage { get => _memoryItemsPage; set { _memoryItemsPage = value; RaisePropertyChanged("MemoryItemsPage"); } }
        /// <summary>
        /// Upper bound of the memory item date filter. The Custom branches of MemorySearchDateStr
        /// and UpdateMemorySearchDateStr read .Value, so this must hold a value before
        /// MemoryDateType is Custom, or the read throws InvalidOperationException.
        /// </summary>
        public DateTime? MemoryItemDateTo { get => _MemoryItemDateTo; set { _MemoryItemDateTo = value; RaisePropertyChanged("MemoryItemDateTo"); } }
        /// <summary>
        /// Replacing the list also raises FileItemSourceName and FileItemTargetName, so bindings on
        /// those names re-read whenever a new list is assigned. Changing items inside the list does
        /// not raise them.
        /// </summary>
        public ObservableCollection<MFModel> MainListsFile { get => _MainListsFile; set { _MainListsFile = value; RaisePropertyChanged("MainListsFile"); RaisePropertyChanged("FileItemSourceName"); RaisePropertyChanged("FileItemTargetName"); } }
        /// <summary>
        /// Plain auto-property with no change notification, so the view is not told when it is
        /// replaced.
        /// </summary>
        public List<MFModel> MainListsFileClone { get; set; }
        public AsyncVirtualizingCollection<MFModel> FileItems { get => _fileItems; set { _fileItems = value; RaisePropertyChanged("FileItems"); } }
        private string _FileItemSourceName;
        private string _FileItemTargetName;
        /// <summary>
        /// Lower bound of the memory item date filter. Like MemoryItemDateTo, it is rewritten on
        /// every read of MemorySearchDateStr and must hold a value before the Custom type is read.
        /// </summary>
        public DateTime? MemoryItemDateFrom { get => _MemoryItemDateFrom; set { _MemoryItemDateFrom = value; RaisePropertyChanged("MemoryItemDateFrom"); } }

        private ObservableCollection<MFModel> _MainListsFile;
        private AsyncVirtualizingCollection<MFModel> _fileItems;
        private string _memorySearchDateStr;
        /// <summary>
        /// The getter is not a plain read. Each call recomputes the date bounds for the current
        /// MemoryDateType and stores the label in the backing field, and each date assignment
        /// raises its own PropertyChanged. Example for Rencent7, read at 15:30 on day D: From
        /// becomes 00:00:00 on day D minus 7, and To becomes 15:30 on day D. A null type falls to
        /// default and returns whatever string was last stored.
        /// </summary>
        public string MemorySearchDateStr
        {
            get
            {
                switch (MemoryDateType)
                {
                    case Client.Modules.Components.ViewModels.MemoryDateType.All:
                        _memorySearchDateStr = LangHelper.Language.StringCode_All;
                        // All does not widen the range. From is the moment of reading and To is
                        // one day later, so the bounds span 24 hours.
                        MemoryItemDateFrom = DateTime.Now;
                        MemoryItemDateTo = DateTime.Now.AddDays(1);
                        break;
                    case Client.Modules.Components.ViewModels.MemoryDateType.Rencent7:
                        _memorySearchDateStr = LangHelper.Language.StringCode_Recent7;
                        // Formatting with a midnight time and parsing back drops the time of day,
                        // so the range starts at the beginning of the day seven days ago.
                        MemoryItemDateFrom = DateTime.Parse(DateTime.Now.AddDays(-7).ToString("yyyy-MM-dd 00:00:00"));
                        MemoryItemDateTo = DateTime.Now;
                        break;
                    case Client.Modules.Components.ViewModels.MemoryDateType.Custom:
                        // Custom keeps the chosen days but widens them to whole days. From moves
                        // to 00:00:00 of its day and To to 23:59:59 of its day, so a range from
                        // day A to day B includes every item created on day B.
                        MemoryItemDateFrom = DateTime.Parse(MemoryItemDateFrom.Value.ToString("yyyy-MM-dd 00:00:00"));
                        MemoryItemDateTo = DateTime.Parse(MemoryItemDateTo.Value.ToString("yyyy-MM-dd 23:59:59"));
                        // The label is the From date, the localized DateTo word and the To date,
                        // separated by single spaces, with both dates as yyyy-MM-dd.
                        _memorySearchDateStr = MemoryItemDateFrom.Value.ToString("yyyy-MM-dd") + " " + LangHelper.Language.StringCode_DateTo + " " + MemoryItemDateTo.Value.ToString("yyyy-MM-dd");
                        break;
                    default:
                        break;
                }
                // In the default branch nothing is recomputed, so this returns the value last
                // stored by the setter or by an earlier read.
                return _memorySearchDateStr;
            }
            set
            {
                // Stores without recomputing any dates. The next read overwrites this value unless
                // MemoryDateType is null or unlisted.
                _memorySearchDateStr = value;
                RaisePropertyChanged("MemorySearchDateStr");
            }
        }

        /// <summary>
        /// Uses the same branches as the getter, but assigns the label through the public setter,
        /// so PropertyChanged for MemorySearchDateStr is raised explicitly. When a binding then
        /// reads the getter, it recomputes the same bounds.
        /// </summary>
        private void UpdateMemorySearchDateStr()
        {
            switch (MemoryDateType)
            {
                case Client.Modules.Components.ViewModels.MemoryDateType.All:
                    MemorySearchDateStr = LangHelper.Language.StringCode_All;
                    MemoryItemDateFrom = DateTime.Now;
                    MemoryItemDateTo = DateTime.Now.AddDays(1);
                    break;
                case Client.Modules.Components.ViewModels.MemoryDateType.Rencent7:
                    MemorySearchDateStr = LangHelper.Language.StringCode_Recent7;
                    MemoryItemDateFrom = DateTime.Parse(DateTime.Now.AddDays(-7).ToString("yyyy-MM-dd 00:00:00"));
                    MemoryItemDateTo = DateTime.Now; break;
                case Client.Modules.Components.ViewModels.MemoryDateType.Custom:
                    MemoryItemDateFrom = DateTime.Parse(MemoryItemDateFrom.Value.ToString("yyyy-MM-dd 00:00:00"));
                    MemoryItemDateTo = DateTime.Parse(MemoryItemDateTo.Value.ToString("yyyy-MM-dd 23:59:59"));
                    MemorySearchDateStr = MemoryItemDateFrom.Value.ToString("yyyy-MM-dd") + " " + LangHelper.Language.StringCode_DateTo + " " + MemoryItemDateTo.Value.ToString("yyyy-MM-dd");
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Setting the type also raises MemorySearchDateStr. That makes a bound label call the
        /// getter, which recomputes MemoryItemDateFrom and MemoryItemDateTo. There is no equality
        /// check, so assigning the same type still triggers the recomputation.
        /// </summary>
        public MemoryDateType? MemoryDateType
        {
            get
            {
                return _MemoryDateType;
            }
            set
            {
                _MemoryDateType = value;
                RaisePropertyChanged("MemoryDateType");
                RaisePropertyChanged("MemorySearchDateStr");
            }
        }

        private DoubleLangVModel _DoubleLangItem;

        /// <summary>
        /// Raises PropertyChanged only when a different reference is assigned, unlike most
        /// properties here, which raise on every assignment.
        /// </summary>
        public DoubleLangVModel DoubleLangItem { get { return _DoubleLangItem; } set { if (_DoubleLangItem != value) { _DoubleLangItem = value; RaisePropertyChanged("DoubleLangItem"); } } }
        /// <summary>
        /// 双语记忆项的列表
        /// </summary>
        private ObservableCollection<DoubleLangVModel> _DoubleLangItems;

        public ObservableCollection<DoubleLangVModel> DoubleLangItems { get => _DoubleLangItems; set { _DoubleLangItems = value; RaisePropertyChanged("DoubleLangItems"); } }

        private ObservableCollection<MenuInfoVModel> _LangLists;
        public ObservableCollection<MenuInfoVModel> LangLists { get => _LangLists; set { _LangLists = value; RaisePropertyChanged("LangLists"); } }

        private ObservableCollection<MenuInfoVModel> _LangLists2;
        public ObservableCollection<MenuInfoVModel> LangLists2 { get => _LangLists2; set { _LangLists2 = value; RaisePropertyChanged("LangLists2"); } }

        private MenuInfoVModel _SourceLangCBModel;

        public MenuInfoVModel SourceLangCBModel { get => _SourceLangCBModel; set { _SourceLangCBModel = value; RaisePropertyChanged("SourceLangCBModel"); } }

        private bool _IsFailedExport;
        public bool IsFailedExport { get => _IsFailedExport; set { _IsFailedExport = value; RaisePropertyChanged("IsFailedExport"); } }
        private bool _IsCanceExport;
        public bool IsCancelExport { get => _IsCanceExport; set { _IsCanceExport = value; RaisePropertyChanged("IsCancelExport"); } }
        private bool _IsMutilExporting;
        public bool IsMutilExporting { get => _IsMutilExporting; set { _IsMutilExporting = value; RaisePropertyChanged("IsMutilExporting"); } }


        private bool _CheckAllFileItems;
        /// <summary>
        /// The check-all flags only store and notify; the setter does not change the checked state
        /// of any item.
        /// </summary>
        public bool CheckAllFileItems { get => _CheckAllFileItems; set { _CheckAllFileItems = value; RaisePropertyChanged("CheckAllFileItems"); } }
        private bool _ShowErrorDate;

        public bool ShowErrorDate
        {
            get => _ShowErrorDate; set
            {
                _ShowErrorDate = value; RaisePropertyChanged("ShowErrorDate");
            }
        }


        private string _DoubleLangToolTip;

        public string DoubleLangToolTip { get => _DoubleLangToolTip; set { _DoubleLangToolTip = value; RaisePropertyChanged("DoubleLangToolTip"); } }

        private bool _isdoubleLang;

        public bool IsDoubleLang { get => _isdoubleLang; set { _isdoubleLang = value; RaisePropertyChanged("IsDoubleLang"); } }

        private bool _IsDateOpen;
        /// <summary>
        /// 搜索时间范围的面板是否展开
        /// </summary>
        public bool IsDateOpen
        {
            get => _IsDateOpen;
            set
            {
                // Acts only on a real change, so assigning the current value again leaves dates
                // and radio flags untouched and raises nothing.
                if (_IsDateOpen != value)
                {
                    _IsDateOpen = value;
                    // Custom is checked but the applied type is still a preset. The custom range
                    // was never committed, so the radio for the applied type is checked again.
                    if (MemoryDateType != Client.Modules.Components.ViewModels.MemoryDateType.Custom && CustomDateChecked)
                    {
                        switch (MemoryDateType)
                        {
                            case Client.Modules.Components.ViewModels.MemoryDateType.Rencent7:
                                // Setting HideCustom to true and then to false raises two
                                // notifications. Anything bound to it sees a change even though
                                // the final value is false.
                                HideCustom = true;
                                HideCustom = false;
                                Rencent7Checked = true;
                                break;
                            case Client.Modules.Components.ViewModels.MemoryDateType.All:
                                HideCustom = true;
                                HideCustom = false;
                                AllDateChecked = true;
                                break;
                        }
                    }
                    // Closing the panel with a preset type resets the bounds. Rencent7 here uses
                    // now minus seven days without dropping the time of day, unlike the
                    // MemorySearchDateStr getter. All or a null type gets the last 24 hours.
                    if (value == false)
                    {
                        if (MemoryDateType != Client.Modules.Components.ViewModels.MemoryDateType.Custom)
                        {
                            switch (MemoryDateType)
                            {
                                case Client.Modules.Components.ViewModels.MemoryDateType.Rencent7:
                                    MemoryItemDateFrom = DateTime.Now.AddDays(-7);
                                    MemoryItemDateTo = DateTime.Now;
                                    break;
                                default:
                                    MemoryItemDateFrom = DateTime.Now.AddDays(-1);
                                    MemoryItemDateTo = DateTime.Now;
                                    break;
                            }
                            // Clears the date error and unchecks Custom, so an invalid custom
                            // range left in the panel does not survive closing it.
                            ShowErrorDate = false;
                            CustomDateChecked = false;
                            HideCustom = true;
                            HideCustom = false;
                        }
                    }
                    // Raised last, so listeners see the dates and radio flags already updated.
                    RaisePropertyChanged("IsDateOpen");
                }
            }
        }

        private string _AddedMemoryName;
        public string AddedMemoryName { get => _AddedMemoryName; set { _AddedMemoryName = value; RaisePropertyChanged("AddedMemoryName"); } }

        private MenuInfoVModel _memoryCBModel;
        /// <summary>
        /// 当前选中的TM库
        /// </summary>
        public MenuInfoVModel MemoryCBModel
        {
            get => _memoryCBModel;
            set
            {
                // The remaining-words request runs only when a different library is selected, but
                // PropertyChanged is raised on every assignment.
                if (_memoryCBModel != value)
                {
                    _memoryCBModel = value;
                    // The async lambda is wrapped in an Action and invoked at once, so the setter
                    // returns before the request completes. DueDate and RemainWordsCount update
                    // later. The request takes no argument from the selected library.
                    new Action(async () =>
                    {
                        var userWord = await this.ExecuteRequestAsync(Core.ClientService.Client.ClientManager.Proxy.GetRemainWordsAsync(), "GetRemainWordsAsync", null, true, true);//获取剩余词量
                        var remainWords = userWord.RemainWords;
                        // A missing due date gives an empty string. Otherwise the text is the date
                        // as yyyy-MM-dd followed directly by the localized due label, with no
                        // space between them.
                        DueDate = userWord.DateDue == null ? "" : string.Format("{0:yyyy-MM-dd}{1}", userWord.DateDue.Value, LangHelper.Language.StringLabel_Due);
                        RemainWordsCount = remainWords.ToString();
                    })();
                }
                RaisePropertyChanged("MemoryCBModel");

            }

        }
        /// <summary>
        /// 是否隐藏自定义时间控件
        /// </summary>
        private bool _HideCustom;

        /// <summary>
        /// Used as a pulse by IsDateOpen, which sets it true and then false to notify bindings.
        /// </summary>
        public bool HideCustom { get => _HideCustom; set { _HideCustom = value; RaisePropertyChanged("HideCustom"); } }
        /// <summary>
        /// The three date radio flags are independent booleans. These setters do not uncheck the
        /// others, so IsDateOpen sets the matching flag itself.
        /// </summary>
        public bool AllDateChecked { get => _AllDateChecked; set { _AllDateChecked = value; RaisePropertyChanged("AllDateChecked"); } }
        public bool Rencent7Checked { get => _Rencent7Checked; set { _Rencent7Checked = value; RaisePropertyChanged("Rencent7Checked"); } }
        public bool CustomDateChecked { get => _CustomDateChecked; set { _CustomDateChecked = value; RaisePropertyChanged("CustomDateChecked"); } }

        private bool _Rencent7Checked;
        private bool _CustomDateChecked;
        private CBViewModel _SourceLangCBModels;

        public CBViewModel SourceLangCBModels { get => _SourceLangCBModels; set { _SourceLangCBModels = value; RaisePropertyChanged("SourceLangCBModels"); } }

        private MenuInfoVModel _TargetLangCBModel;
        public MenuInfoVModel TargetLangCBModel { get => _TargetLangCBModel; set { _TargetLangCBModel = value; RaisePropertyChanged("TargetLangCBModel"); } }

        private CBViewModel _TargetLangCBModels;
        /// <summary>
        /// 目标语言的下拉菜单
        /// </summary>
        public CBViewModel TargetLangCBModels { get => _TargetLangCBModels; set { _TargetLangCBModels = value; RaisePropertyChanged("TargetLangCBModels"); } }

        private string _MemoryItemsSearchText;
        public string MemoryItemsSearchText { get => _MemoryItemsSearchText; set { _MemoryItemsSearchText = value; RaisePropertyChanged("MemoryItemsSearchText"); } }
        /// <summary>
        /// 正在加载、刷新记忆项的对象
        /// </summary>
        private bool _IsMemoryItemsLoading;
        public bool IsMemoryItemsLoading { get => _IsMemoryItemsLoading; set { _IsMemoryItemsLoading = value; RaisePropertyChanged("IsMemoryItemsLoading"); } }
        private bool _IsFileMenusLoading;
        public bool IsFileMenusLoading { get => _IsFileMenusLoading; set { _IsFileMenusLoading = value; RaisePropertyChanged("IsFileMenusLoading"); } }
        private ObservableCollection<MFModel> _MainLists;
        public ObservableCollection<MFModel> MainListsMemory { get => _MainLists; set { _MainLists = value; RaisePropertyChanged("MainListsMemory"); } }

        private bool _IsAnyFileTypeChecked;
        public bool IsAnyFileTypeChecked { get => _IsAnyFileTypeChecked; set { _IsAnyFileTypeChecked = value; RaisePropertyChanged("IsAnyFileTypeChecked"); } }
        private bool _IsAnyFilterChecked;
        public bool IsAnyFilterChecked { get => _IsAnyFilterChecked; set { _IsAnyFilterChecked = value; RaisePropertyChanged("IsAnyFilterChecked"); } }
        /// <summary>
        /// Each sort flag is a nullable bool, giving three states per column. These setters only
        /// store and notify; they do no sorting.
        /// </summary>
        private bool? isFileNameAsc;
        public bool? IsFileNameAsc { get => isFileNameAsc; set { isFileNameAsc = value; RaisePropertyChanged("IsFileNameAsc"); } }
        private bool? isSecretLevelAsc;
        public bool? IsSecretLevelAsc { get => isSecretLevelAsc; set { isSecretLevelAsc = value; RaisePropertyChanged("IsSecretLevelAsc"); } }
        private bool? isSrcLanguageAsc;
        public bool? IsSrcLanguageAsc { get => isSrcLanguageAsc; set { isSrcLanguageAsc = value; RaisePropertyChanged("IsSrcLanguageAsc"); } }
        private bool? isFileMenuCreateTimeAsc;
        public bool? IsFileMenuCreateTimeAsc { get => isFileMenuCreateTimeAsc; set { isFileMenuCreateTimeAsc = value; RaisePropertyChanged("IsFileMenuCreateTimeAsc"); } }
        private bool? isMemoryItemCreateTimeAsc;
        public bool? IsMemoryItemCreateTimeAsc { get => isMemoryItemCreateTimeAsc; set { isMemoryItemCreateTimeAsc = value; RaisePropertyChanged("IsMemoryItemCreateTimeAsc"); } }
        private double _ExportFileItmesPercent;
        public double ExportFileItmesPercent { get => _ExportFileItmesPercent; set { _ExportFileItmesPercent = value; RaisePropertyChanged("ExportFileItmesPercent"); } }
        private double _ImportFilePercent;
        public double ImportFilePercent { get => _ImportFilePercent; set { _ImportFilePercent = value; RaisePropertyChanged("ImportFilePercent"); } }

        private bool? isMemoryCountAsc;
        public bool? IsMemoryCountAsc { get => isMemoryCountAsc; set { isMemoryCountAsc = value; RaisePropertyChanged("IsMemoryCountAsc"); } }

        public bool CanExportFileItmes { get => _canExportFileItmes; set { _canExportFileItmes = value; RaisePropertyChanged("CanExportFileItmes"); } }

        public bool CanImportToMemory { get => _canImportToMemory; set { _canImportToMemory = value; RaisePropertyChanged("CanImportToMemory"); } }

        public bool IsSplit { get => _IsSplit; set { _IsSplit = value; RaisePropertyChanged("IsSplit"); } }

        private bool _IsSplit;
        private bool _CheckAllMemoryItems;
        public bool CheckAllMemoryItems { get => _CheckAllMemoryItems; set { _CheckAllMemoryItems = value; RaisePropertyChanged("CheckAllMemoryItems"); } }
        /// <summary>
        /// 是否展开左侧筛选栏
        /// </summary>
        public bool IsExpandLeft { get => _IsExpandLeft; set { _IsExpandLeft = value; RaisePropertyChanged("IsExpandLeft"); } }


        private bool _isFileMenuDetail;

        public bool IsFileMenuDetail { get => _isFileMenuDetail; set { _isFileMenuDetail = value; RaisePropertyChanged("IsFileMenuDetail"); } }

        private FilesTranslateViewModel _FilesTranslateViewModel;

        public FilesTranslateViewModel FilesTranslateViewModel { get => _FilesTranslateViewModel; set { _FilesTranslateViewModel = value; RaisePropertyChanged("FilesTranslateViewModel"); } }

        private ObservableCollection<Models.LangModel> _SecretsFilters;
        public ObservableCollection<Models.LangModel> SecretsFilters { get => _SecretsFilters; set { _SecretsFilters = value; RaisePropertyChanged("SecretsFilters"); } }

        private string _mfTitle;
        public string MFTitle { get => _mfTitle; set { _mfTitle = value; RaisePropertyChanged("MFTitle"); } }

        public int OtherItemsCount { get => _OtherItemsCount; set { _OtherItemsCount = value; RaisePropertyChanged("OtherItemsCount"); } }

        private bool _isExpand0;
        /// <summary>
        /// 薄的Expander的顺序字段，0，1，2，3从上至下
        /// </summary>
        public bool IsExpand0 { get => _isExpand0; set { _isExpand0 = value; RaisePropertyChanged("IsExpand0"); } }

        private bool _isExpand1;

        public bool IsExpand1 { get => _isExpand1; set { _isExpand1 = value; RaisePropertyChanged("IsExpand1"); } }

        private bool _isExpand2;

        public bool IsExpand2 { get => _isExpand2; set { _isExpand2 = value; RaisePropertyChanged("IsExpand2"); } }

        private bool _isExpand3;

        public bool IsExpand3 { get => _isExpand3; set { _isExpand3 = value; RaisePropertyChanged("IsExpand3"); } }

        private bool _CheckAllFileLibs;
        public bool CheckAllFileLibs { get => _CheckAllFileLibs; set { _CheckAllFileLibs = value; RaisePropertyChanged("CheckAllFileLibs"); } }

        private UIModel _DetailUIModel;
        public UIModel DetailUIModel { get => _DetailUIModel; set { _DetailUIModel = value; RaisePropertyChanged("DetailUIModel"); } }

        private UIModel _MemoryMenuHeadModel;

        public UIModel MemoryMenuHeadModel { get => _MemoryMenuHeadModel; set { _MemoryMenuHeadModel = value; RaisePropertyChanged("MemoryMenuHeadModel"); } }

        private string _remainWordsCount;
        /// <summary>
        /// Filled as text from the remaining word count that the MemoryCBModel setter fetches, so
        /// it stays at its old value until that request returns.
        /// </summary>
        public string RemainWordsCount { get => _remainWordsCount; set { _remainWordsCount = value; RaisePropertyChanged("RemainWordsCount"); } }

        private UIModel _MemoryMenuModel;
        public UIModel MemoryMenuModel { get => _MemoryMenuModel; set { _MemoryMenuModel = value; RaisePropertyChanged("MemoryMenuModel"); } }

        private UIModel _FileMenuHeadModel;
        public UIModel FileMenuHeadModel { get => _FileMenuHeadModel; set { _FileMenuHeadModel = value; RaisePropertyChanged("FileMenuHeadModel"); } }
        private UIModel _FileMenuModel;
        public UIModel FileMenuModel { get => _FileMenuModel; set { _FileMenuModel = value; RaisePropertyChanged("FileMenuModel"); } }
        private CBViewModel _DomainCBModels;
        /// <summary>
        /// 领域的下拉菜单
        /// </summary>
        public CBViewModel DomainCBModels { get => _DomainCBModels; set { _DomainCBModels = value; RaisePropertyChanged("DomainCBModels"); } }

        private ObservableCollection<MemoryLevelLibModel> _MemoryMenus;
        /// <summary>
        /// TM库列表
        /// </summary>
        public ObservableCollection<MemoryLevelLibModel> MemoryMenus { get => _MemoryMenus; set { _MemoryMenus = value; RaisePropertyChanged("MemoryMenus"); } }

        private ObservableCollection<FileInfoVModel> _FileMenuLits;
        /// <summary>
        /// 文件列表
        /// </summary>
        public ObservableCollection<FileInfoVModel> FileMenuLists { get => _FileMenuLits; set { _FileMenuLits = value; RaisePropertyChanged("FileMenuLists"); } }

        private FileTypeVModel _FileTypeModel;//文件库文件类型
        public FileTypeVModel FileTypeModel { get => _FileTypeModel; set { _FileTypeModel = value; RaisePropertyChanged("FileTypeModel"); } }

        private ObservableCollection<FileTypeVModel> _FileTypeModels;//文件库下拉列表
        public ObservableCollection<FileTypeVModel> FileTypeModels { get => _FileTypeModels; set { _FileTypeModels = value; RaisePropertyChanged("FileTypeModels"); } }

        /// <summary>
        /// 文件库搜索
        /// </summary>
        private string _fileLibSearchText;
        public string FileLibSearchText { get => _fileLibSearchText; set { _fileLibSearchText = value; RaisePropertyChanged("FileLibSearchText"); } }
        private string _FileItemsSearchText;
        public string FileItemsSearchText { get => _FileItemsSearchText; set { _FileItemsSearchText = value; RaisePropertyChanged("FileItemsSearchText"); } }

        private string _SecretFilterCheckedInfo;
        /// <summary>
        /// 密级筛选
        /// </summary>
        public string SecretFilterCheckedInfo { get => _SecretFilterCheckedInfo; set { _SecretFilterCheckedInfo = value; RaisePropertyChanged("SecretFilterCheckedInfo"); } }
        private string _FileTypeFilterCheckedInfo;
        public string FileTypeFilterCheckedInfo { get => _FileTypeFilterCheckedInfo; set { _FileTypeFilterCheckedInfo = value; RaisePropertyChanged("FileTypeFilterCheckedInfo"); } }

        private FileType? _fileLibFileType;
        /// <summary>
        /// 文件库文件类型
        /// </summary>
        public FileType? FileLibFileType { get => _fileLibFileType; set { _fileLibFileType = value; RaisePropertyChanged("FileLibFileType"); } }

        /// <summary>
        /// 需要显示的文件分页页码模型
        /// </summary>
        public PageInfoVModel FileLibsPage { get => _fileLibPage; set { _fileLibPage = value; RaisePropertyChanged("FileLibsPage"); } }

        /// <summary>
        /// 当前选中的领域
        /// </summary>
        private MenuInfoVModel _domainCBModel;

        private ObservableCollection<MenuInfoVModel> _domainModels;
        /// <summary>
        /// 新建文件项成功（替换文本，生成双语项）的总数
        /// </summary>
        private int _AddedFileCount;

        private int _fileItemIndex;
        private ObservableCollection<SearchDateVModel> _SearchDateVModels;


        /// <summary>
        /// 保存筛选了创建时间排序和记忆数量排序后的GV文件
        /// </summary>
        public IDisposable FilterDisposable;

        MenuInfoVModel PreviousProSelect;
        private bool _IsOffVersion;

        #endregion
    }
}
