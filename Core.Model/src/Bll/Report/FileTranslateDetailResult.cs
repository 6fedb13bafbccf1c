/*
 * One row of a file translation detail report, holding user, organization, file and language
 * fields plus a computed language-direction label.
 */
namespace Core.Model.Bll.Report
{
    public class FileTranslateDetailResult
    {
        public ulong UserId { get; set; }
        public string UserName { get; set; }
        public ulong OrgId { get; set; }
        public string OrgName { get; set; }
        public long FileId { get; set; }
        public string FileName { get; set; }
        public FileType FileType { get; set; }
        public string OptDate { get; set; }
        public LanguageType SrcLanguage { get; set; }
        public LanguageType TgtLanguage { get; set; }
        public string LangDirecDesc
        {
            get
            {
                // Only the source language is checked: if it is undefined the label is 无 even when
                // TgtLanguage is set; otherwise both GetDescription(true) results are joined with
                // ->.
                if (SrcLanguage != LanguageType.undefined)
                {
                    return $"{SrcLanguage.GetDescription(true)}->{TgtLanguage.GetDescription(true)}";
                }

                return "无";
            }
        }
        public int ChangeWordsCount { get; set; }
        public int PageNumber { get; set; }
        public long FileSize { get; set; }
    }
}
