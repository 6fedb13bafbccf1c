using System;
using Core.Model;

namespace Core.ClientService.Client
{
    /// <summary>
    /// A document translation request. SplitPages is the pages per part the user chose (null lets
    /// the server split large files itself).
    /// </summary>
    public class TranslateParam
    {
        public Guid MessageId { get; set; }
        public bool IsDetectSrcLanguage { get; set; }
        public string SrcFullPath { get; set; }
        public string TgtDir { get; set; }
        public TgtFileTypeForPdfOrImage TgtFileTypeForPdfOrImage { get; set; }
        public LanguageType SrcLanguageType { get; set; }
        public LanguageType TgtLanguageType { get; set; }
        public EBilingualType BilingualType { get; set; }
        public TranslateEngineType? EngineType { get; set; }
        public RunMode RunMode { get; set; }
        public TranslateMode TranslateMode { get; set; }
        public int? SplitPages { get; set; }
        public int? PreviousPages { get; set; }
    }
}
