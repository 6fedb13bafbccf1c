/*
 * Holds one document in the translation list: its source and target paths, languages, bilingual
 * layout, split and pre-split settings, progress, status and completion, output choices and
 * cancellation support. For a split document it also holds its pieces as child models of the same
 * type in Childs. The class only stores values: no setter checks a range or keeps one field in
 * step with another, so related pairs such as Childs and HasChilds, or CurrentSplitIndex and
 * TotalSplitCount, are kept consistent by the code that sets them. Every setter but two calls
 * NotifyPropertyChanged on each set; CancellationTokenSource sends no notification, and
 * IsCountinueTransWhenDetectSourceWrong compares first and uses RaisePropertyChanged.
 */
using Client.Controls.Controls;
using Client.EntityModels.Enums;
using Client.Modules.Components.Enums;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows.Input;

namespace Client.Modules.Components.Models
{
    public class TranslateModel : ModelBase
    {
        private bool _IsCountinueTransWhenDetectSourceWrong;

        /// <summary>
        /// 是否继续翻译当检测到文件语言错误时
        /// </summary>
        public bool IsCountinueTransWhenDetectSourceWrong
        {
            get { return _IsCountinueTransWhenDetectSourceWrong; }
            set
            {
                // Because of the equality check, assigning the current value raises nothing, while
                // the other setters here notify on every assignment.
                if (value != this._IsCountinueTransWhenDetectSourceWrong)
                {
                    _IsCountinueTransWhenDetectSourceWrong = value;
                    RaisePropertyChanged(nameof(IsCountinueTransWhenDetectSourceWrong));
                }
            }
        }

        /// <summary>
        /// Returns base.ToString() unchanged, so printing a model gives whatever the base class
        /// returns.
        /// </summary>
        public override string ToString()
        {
            return base.ToString();
        }

        /// <summary>
        /// SecretLevel is free text, and no list of allowed values is enforced here.
        /// </summary>
        private string _SecretLevel;

        /// <summary>
        /// 受控等级
        /// </summary>
        public string SecretLevel
        {
            get { return _SecretLevel; }
            set { _SecretLevel = value; NotifyPropertyChanged("SecretLevel"); }
        }

        /// <summary>
        /// A plain auto-property with no notification. This class never creates, cancels or
        /// disposes the source, so whoever starts work for the item owns it, and because a
        /// cancelled source stays cancelled, it must be replaced before that work is restarted.
        /// </summary>
        public CancellationTokenSource CancellationTokenSource { get; set; }


        /// <summary>
        /// The type is nullable, so null means no page count has been set, which is not the same as
        /// 0.
        /// </summary>
        private int? _SplitPages;
        /// <summary>
        /// 分割页数
        /// </summary>
        public int? SplitPages
        {
            get { return _SplitPages; }
            set { _SplitPages = value; NotifyPropertyChanged("SplitPages"); }
        }
        private int _Index;

        /// <summary>
        /// 序号
        /// </summary>
        public int Index
        {
            get { return _Index; }
            set { _Index = value; NotifyPropertyChanged("Index"); }
        }
        /// <summary>
        /// Percent is a double stored as given, with no clamping.
        /// </summary>
        private double _Percent;

        /// <summary>
        /// 进度
        /// </summary>
        public double Percent
        {
            get { return _Percent; }
            set { _Percent = value; NotifyPropertyChanged("Percent"); }
        }
        private string _SourcePath;
        /// <summary>
        /// 文档地址
        /// </summary>
        public string SourcePath
        {
            get { return _SourcePath; }
            set { _SourcePath = value; NotifyPropertyChanged("SourcePath"); }
        }
        /// <summary>
        /// TargetPath is stored on its own; it is not derived here from TranslateDir or
        /// OutputDirType.
        /// </summary>
        private string _TargetPath;
        /// <summary>
        /// 文档地址
        /// </summary>
        public string TargetPath
        {
            get { return _TargetPath; }
            set { _TargetPath = value; NotifyPropertyChanged("TargetPath"); }
        }
        /// <summary>
        /// Both language fields are plain strings, and nothing checks that they differ.
        /// </summary>
        private string _SourceLang;
        /// <summary>
        /// 原文语种
        /// </summary>
        public string SourceLang
        {
            get { return _SourceLang; }
            set { _SourceLang = value; NotifyPropertyChanged("SourceLang"); }
        }
        private string _TargetLang;
        /// <summary>
        /// 译文语种
        /// </summary>
        public string TargetLang
        {
            get { return _TargetLang; }
            set { _TargetLang = value; NotifyPropertyChanged("TargetLang"); }
        }
        /// <summary>
        /// DoubleLangType is a free string rather than an enum, so its accepted values are decided
        /// by the code that reads it.
        /// </summary>
        private string _DoubleLangType;
        /// <summary>
        /// 双语文件排版方式
        /// </summary>
        public string DoubleLangType
        {
            get { return _DoubleLangType; }
            set { _DoubleLangType = value; NotifyPropertyChanged("DoubleLangType"); }
        }

        /// <summary>
        /// Pre-splitting starts off and PreSplitCount starts at 2; the count keeps its value
        /// whether IsPreSplit is on or off.
        /// </summary>
        private bool _IsPreSplit = false;
        /// <summary>
        /// 是否预分割
        /// </summary>
        public bool IsPreSplit
        {
            get { return _IsPreSplit; }
            set { _IsPreSplit = value; NotifyPropertyChanged("IsPreSplit"); }
        }
        /// <summary>
        /// 预分割数量
        /// </summary>
        private int _PreSplitCount = 2;
        public int PreSplitCount
        {
            get { return _PreSplitCount; }
            set { _PreSplitCount = value; NotifyPropertyChanged("PreSplitCount"); }
        }
        private bool _IsSplit = false;
        /// <summary>
        /// 是否是已经分割的文档（注意：不是预先分割）
        /// </summary>
        public bool IsSplit
        {
            get { return _IsSplit; }
            set { _IsSplit = value; NotifyPropertyChanged("IsSplit"); }
        }
        /// <summary>
        /// 文档总的分割数量
        /// </summary>
        private int _TotalSplitCount;
        /// <summary>
        /// TotalSplitCount and CurrentSplitIndex are separate ints: nothing here keeps the current
        /// index below the total or ties either of them to Childs.Count.
        /// </summary>
        public int TotalSplitCount
        {
            get { return _TotalSplitCount; }
            set { _TotalSplitCount = value; NotifyPropertyChanged("TotalSplitCount"); }
        }
        /// <summary>
        /// 当前分割数量
        /// </summary>
        private int _CurrentSplitIndex;
        public int CurrentSplitIndex
        {
            get { return _CurrentSplitIndex; }
            set { _CurrentSplitIndex = value; NotifyPropertyChanged("CurrentSplitIndex"); }
        }

        /// <summary>
        /// 开始文件类型
        /// </summary>
        private TransFileType _StartFileType;
        /// <summary>
        /// StartFileType and CompleteFileType are independent, so a finished item can report a
        /// different type from the one it started with.
        /// </summary>
        public TransFileType StartFileType
        {
            get => _StartFileType;
            set
            {
                _StartFileType = value;
                NotifyPropertyChanged(nameof(StartFileType));
            }
        }

        /// <summary>
        /// 转换过后的文件类型
        /// </summary>
        private TransFileType _CompleteFileType;
        public TransFileType CompleteFileType
        {
            get => _CompleteFileType;
            set
            {
                _CompleteFileType = value;
                NotifyPropertyChanged(nameof(CompleteFileType));
            }
        }

        /// <summary>
        /// Childs stays null until assigned, so readers must check for null before walking the
        /// children.
        /// </summary>
        private ObservableCollection<TranslateModel> _Childs;

        /// <summary>
        /// 子关键字
        /// </summary>
        public ObservableCollection<TranslateModel> Childs
        {
            set { _Childs = value; NotifyPropertyChanged("Childs"); }
            get { return _Childs; }
        }

        /// <summary>
        /// Source-language detection is on by default.
        /// </summary>
        private bool _IsDetectSource = true;

        /// <summary>
        /// 机器人检测
        /// </summary>
        public bool IsDetectSource
        {
            set { _IsDetectSource = value; NotifyPropertyChanged("IsDetectSource"); }
            get
            {
                return _IsDetectSource;
            }
        }

        private bool _IsComplete;
        public bool IsComplete { set { _IsComplete = value; NotifyPropertyChanged("IsComplete"); } get { return _IsComplete; } }

        /// <summary>
        /// CompleteStatus starts as Successed although IsComplete starts false. The two are
        /// independent, so check IsComplete before trusting CompleteStatus.
        /// </summary>
        private TranslateCompleteStatus _CompleteStatus = TranslateCompleteStatus.Successed;

        public TranslateCompleteStatus CompleteStatus
        {
            get { return _CompleteStatus; }
            set
            {
                _CompleteStatus = value;
                NotifyPropertyChanged("CompleteStatus");
            }
        }

        private bool _IsChecked;

        public bool IsChecked
        {
            get { return _IsChecked; }
            set
            {
                _IsChecked = value;
                NotifyPropertyChanged(nameof(IsChecked));
            }
        }

        /// <summary>
        /// HasChilds is stored, not computed from Childs, so it must be set alongside Childs to
        /// stay accurate.
        /// </summary>
        private bool _HasChilds;

        /// <summary>
        /// 是否有孩子
        /// </summary>
        public bool HasChilds
        {
            get { return _HasChilds; }
            set
            {
                _HasChilds = value;
                NotifyPropertyChanged(nameof(HasChilds));
            }
        }

        /// <summary>
        /// IsExpanded only records the expanded state; it does not load or build Childs.
        /// </summary>
        private bool _IsExpanded;

        public bool IsExpanded
        {
            get { return _IsExpanded; }
            set
            {
                _IsExpanded = value;
                NotifyPropertyChanged(nameof(IsExpanded));
            }
        }

        /// <summary>
        /// Status is separate from IsComplete and CompleteStatus, and none of these three setters
        /// updates the others.
        /// </summary>
        private TranslateStatus _Status;

        /// <summary>
        /// 翻译状态
        /// </summary>
        public TranslateStatus Status
        {
            get { return _Status; }
            set
            {
                _Status = value;
                NotifyPropertyChanged("Status");
            }
        }

        /// <summary>
        /// IsRecentEdit is set from outside; nothing here computes it.
        /// </summary>
        private bool _IsRecentEdit;

        /// <summary>
        /// 是否是近期编辑
        /// </summary>
        public bool IsRecentEdit
        {
            get { return _IsRecentEdit; }
            set
            {
                _IsRecentEdit = value;
                NotifyPropertyChanged(nameof(IsRecentEdit));
            }
        }

        private ICommand _CancelCommand;

        /// <summary>
        /// IgnoreDataMember keeps the command out of serializers that honour that attribute, such
        /// as the data-contract serializer.
        /// </summary>
        [IgnoreDataMember]
        /// <summary>
        /// 取消命省
        /// </summary>
        public ICommand CancelCommand
        {
            get { return _CancelCommand; }
            set { _CancelCommand = value; NotifyPropertyChanged("CancelCommand"); }
        }

        private bool _IsOutput;

        /// <summary>
        /// 是否输出
        /// </summary>
        public bool IsOutput
        {
            get { return _IsOutput; }
            set { _IsOutput = value; NotifyPropertyChanged("IsOutput"); }
        }

        /// <summary>
        /// Split output defaults to BothLangDoc.
        /// </summary>
        private SplitOutputType _OutputType = SplitOutputType.BothLangDoc;

        /// <summary>
        /// 分割输出类型
        /// </summary>
        public SplitOutputType OutputType
        {
            get => _OutputType;
            set
            {
                _OutputType = value;
                NotifyPropertyChanged(nameof(OutputType));
            }
        }

        /// <summary>
        /// TranslateMode is a free string rather than an enum.
        /// </summary>
        private string _TranslateMode;

        /// <summary>
        /// 翻译方式
        /// </summary>
        public string TranslateMode
        {
            get { return _TranslateMode; }
            set { _TranslateMode = value; NotifyPropertyChanged(nameof(TranslateMode)); }
        }

        private bool _IsFindText;

        /// <summary>
        /// 是否查询
        /// </summary>
        public bool IsFindText
        {
            get { return _IsFindText; }
            set { _IsFindText = value; NotifyPropertyChanged("IsFindText"); }
        }

        /// <summary>
        /// Message holds free text for the item and is not cleared by any other setter.
        /// </summary>
        private string _Message;

        /// <summary>
        /// 信息提示
        /// </summary>
        public string Message
        {
            get => _Message;
            set
            {
                _Message = value;
                NotifyPropertyChanged(nameof(Message));
            }
        }

        private string _TranslateDir;

        /// <summary>
        /// 翻译后的文件保存目录，不区分域账号。
        /// </summary>
        public string TranslateDir
        {
            get => _TranslateDir;
            set
            {
                _TranslateDir = value;
                NotifyPropertyChanged(nameof(TranslateDir));
            }
        }

        /// <summary>
        /// OutputDirType is stored beside TranslateDir; this class does not choose a directory from
        /// it.
        /// </summary>
        private OutputDirType _OutputDirType;

        /// <summary>
        /// 输出目录类型
        /// </summary>
        public OutputDirType OutputDirType
        {
            get => _OutputDirType;
            set
            {
                _OutputDirType = value;
                NotifyPropertyChanged(nameof(OutputDirType));
            }
        }
    }
}
