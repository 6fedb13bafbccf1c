/*
 * Row types for the language-pair ranking and for trend points, where each point pairs a date
 * string with a translation count.
 */
namespace Core.Model.Bll.Report
{
    public class LanguageTop
    {
        public LanguageType SrcLanguage { get; set; }
        public LanguageType TgtLanguage { get; set; }
        public int LanguageCount { get; set; }
        public decimal ConsumeCountOfPrecent { get; set; }
        public string LanguageDescription
        {
            // This label has no undefined check, unlike LangDirecDesc elsewhere: both descriptions
            // are always joined with =>.
            get { return $"{SrcLanguage.GetDescription(true)}=>{TgtLanguage.GetDescription(true)}"; }
        }
    }

    public class TranslateTrend
    {
        public string Date { get; set; }

        public decimal TranslateCount { get; set; }
    }
}
