using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using Client.Base.ModelBase;
using Core.Model;

namespace Client.MapModels
{
    /// <summary>
    /// A history file as a row of the file list: what the server holds of it, whether it is
    /// selected (IsSelected, for export and delete) or shown (IsChecked), and how its export went.
    /// </summary>
    public class FileInfoVModel : ModelBase
    {
        private List<LanguageType> _tgtLanguageTypesValue;
        private bool _isSelected;
        private bool _isChecked;
        private bool _isExporting;
        private bool _isCanceledExport;
        private bool _isFailedExport;
        private bool _isSuccessedExport;
        private double _exportPercent;
        private string _fileNameComplete;
        private string _fileTypeComplete;

        public ulong ID { get; set; }
        public string Name { get; set; }
        public string CreateTime { get; set; }
        public FileType FileType { get; set; }
        public string MemoryCount { get; set; }
        public ObservableCollection<IListItem> CheckFileTypes { get; set; }
        public string SrcLanguageType { get; set; }
        public ObservableCollection<IListItem> TgtLanguageTypes { get; set; }
        public LanguageType SrcLanguageTypeValue { get; set; }
        public List<LanguageType> TgtLanguageTypesValue { get => _tgtLanguageTypesValue; set { if (SetProperty(ref _tgtLanguageTypesValue, value)) RaisePropertyChanged(nameof(ItemTarget)); } }

        /// <summary>
        /// The memory library the file's pairs were saved into; -1 for none.
        /// </summary>
        public long MemoryLibId { get; set; }
        public double MatchExpcient { get; set; }
        public string MatchFactor { get; set; }
        public double MatchFactorDouble { get; set; }
        public SecretLevel SecretLevel { get; set; }
        public string SecretLevelText { get; set; }

        /// <summary>
        /// Whether the signed-in user made the file (and may edit it online).
        /// </summary>
        public bool CanClickBase { get; set; }

        /// <summary>
        /// The source language's code.
        /// </summary>
        public string ItemSource => SrcLanguageTypeValue.ToString();

        /// <summary>
        /// The target languages' codes, comma-separated.
        /// </summary>
        public string ItemTarget => TgtLanguageTypesValue == null ? "" : string.Join(",", TgtLanguageTypesValue);

        public bool IsSelected { get => _isSelected; set => SetProperty(ref _isSelected, value); }
        public bool IsChecked { get => _isChecked; set => SetProperty(ref _isChecked, value); }
        public bool IsExporting { get => _isExporting; set => SetProperty(ref _isExporting, value); }
        public bool IsCanceledExport { get => _isCanceledExport; set => SetProperty(ref _isCanceledExport, value); }
        public bool IsFailedExport { get => _isFailedExport; set => SetProperty(ref _isFailedExport, value); }
        public bool IsSuccessedExport { get => _isSuccessedExport; set => SetProperty(ref _isSuccessedExport, value); }
        public double ExportPercent { get => _exportPercent; set => SetProperty(ref _exportPercent, value); }

        /// <summary>
        /// Cancels the export under way.
        /// </summary>
        public Action CancelAction { get; set; }
        public CancellationTokenSource CancellationTokenSource { get; set; }

        /// <summary>
        /// The path of the exported file, and its type.
        /// </summary>
        public string FileNameComplete { get => _fileNameComplete; set => SetProperty(ref _fileNameComplete, value); }
        public string FileTypeComplete { get => _fileTypeComplete; set => SetProperty(ref _fileTypeComplete, value); }
    }
}
