/*
 * Carries a text to translate, its source and target languages, and the bilingual type for the
 * result.
 */
using Core.Model;

namespace Core.ClientService.DataContract
{
    public class TranslateTextsParam
    {
        public string SrcContent { get; set; }
        public EBilingualType EBilingualType { get; set; }
        public LanguageType SrcLanguageType { get; set; }
        public LanguageType TgtLanguageType { get; set; }
    }
}
