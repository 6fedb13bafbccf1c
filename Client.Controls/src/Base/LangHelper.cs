/*
 * Supplies the texts the user interface shows through one static LangStrings instance whose string
 * properties start with the English texts. A property's name is its key, so renaming one changes
 * the key that code asks for, including keys put together at run time. Switching language swaps
 * the whole instance instead of editing its properties.
 */
namespace Client.Controls.Base
{
    /// <summary>
    /// The texts of the user interface. Language holds one string per key; a change of language
    /// puts a LangStrings holding that language's texts in its place.
    /// </summary>
    public static class LangHelper
    {
        /// <summary>
        /// Starts with the English defaults, so texts can be read before any language is loaded.
        /// The setter replaces the reference, so code that kept the old instance goes on reading
        /// the old texts; read through LangHelper.Language each time.
        /// </summary>
        public static LangStrings Language { get; set; } = new LangStrings();
    }

    /// <summary>
    /// One property per text key, named as the key, holding the English text; a {0}, {1}... in a
    /// text is filled in by the caller. Keys built at run time: StringFlags_ + a language code
    /// (Core.Model.LanguageType) in capitals, StringLabel_ + an edition (+ Version for its full
    /// name), StringMenu_ + a menu tag, StringView_SecretLevel + a secret level.
    /// </summary>
    public class LangStrings
    {
        /// <summary>
        /// StringCode_ texts are messages that code fills or picks. Where the caller fills
        /// placeholders with string.Format, a placeholder number with no matching argument throws
        /// FormatException.
        /// </summary>
        public string StringCode_All { get; set; } = "All";
        /// <summary>
        /// Takes three values in order: the shortest length, the longest length and the allowed
        /// signs. For example 6, 20 and "!@#" give "...must have 6 to 20 characters: letters,
        /// digits and these signs:!@#", with the signs right after the colon and no space.
        /// </summary>
        public string StringCode_CheckPasswordRule { get; set; } = "The password must have {0} to {1} characters: letters, digits and these signs:{2}";
        public string StringCode_ContainsBadFiles { get; set; } = "Some files cannot be opened and were left out.";
        public string StringCode_DateTo { get; set; } = "to";
        public string StringCode_OldAndNewPasswordIsSame { get; set; } = "The new password is the same as the old one.";
        public string StringCode_OldAndNewPasswordNotSame { get; set; } = "The new password and its confirmation differ.";
        public string StringCode_Recent7 { get; set; } = "Last 7 days";
        /// <summary>
        /// Takes three counts in order: translated, failed and canceled. For example 8, 1 and 1
        /// give "8 translated, 1 failed, 1 canceled."
        /// </summary>
        public string StringCode_Successed { get; set; } = "{0} translated, {1} failed, {2} canceled.";
        public string StringCode_TranslatedWith { get; set; } = "Translated with TELBEZO";
        /// <summary>
        /// The StringError_ texts hold no placeholders, so they are shown as they stand.
        /// </summary>
        public string StringError_ChatAddressError { get; set; } = "The chat address cannot be opened.";
        public string StringError_CommunicationException { get; set; } = "The server cannot be reached.";
        public string StringError_DetectNotLanguageInUserLanguages { get; set; } = "The detected language is not one of your languages.";
        public string StringError_ExportFileFailed { get; set; } = "The file could not be exported.";
        public string StringError_ImportFileFailed { get; set; } = "The file could not be imported.";
        public string StringError_NoWebExpoloer { get; set; } = "No web browser was found.";
        public string StringError_PasswordIsWrongException { get; set; } = "The password is wrong.";
        public string StringError_TranslateTimeOut { get; set; } = "The translation timed out.";
        public string StringLabel_AboutAllowContent { get; set; } = "Use of this software is subject to its license.";
        public string StringLabel_AboutBasic { get; set; } = "About";
        public string StringLabel_AboutCompany { get; set; } = "Company";
        public string StringLabel_AboutCompanyWebSite { get; set; } = "Website";
        /// <summary>
        /// Holds the same text as StringLabel_AboutCompanyWebSite under a key of its own. A
        /// language that changes one must set the other as well.
        /// </summary>
        public string StringLabel_AboutCompanyWebSiteKR { get; set; } = "Website";
        public string StringLabel_AboutVersion { get; set; } = "Version";
        public string StringLabel_AboutViewLicense { get; set; } = "View the license";
        public string StringLabel_AboutWeb { get; set; } = "Web";
        public string StringLabel_AllTime { get; set; } = "All time";
        public string StringLabel_CloudAndHistoryFile { get; set; } = "Cloud and history files";
        public string StringLabel_ConverterAuto { get; set; } = "Automatic";
        public string StringLabel_ConverterDocx { get; set; } = "Word (.docx)";
        public string StringLabel_ConverterPptx { get; set; } = "PowerPoint (.pptx)";
        public string StringLabel_ConverterXlsx { get; set; } = "Excel (.xlsx)";
        public string StringLabel_CurrentRemain { get; set; } = "Words left";
        public string StringLabel_Due { get; set; } = "(due)";
        /// <summary>
        /// {0} is the number of parts the file is split into. For example, 3 gives "The file is too
        /// large; it is translated in 3 parts."
        /// </summary>
        public string StringLabel_FileTooLarge { get; set; } = "The file is too large; it is translated in {0} parts.";
        /// <summary>
        /// Ends in a carriage return and line feed, so text appended after it starts on a new line.
        /// For example, 5 and 2 give "5 files translated, 2 failed:" followed by a line break.
        /// </summary>
        public string StringLabel_FilesTranslateComplete { get; set; } = "{0} files translated, {1} failed:\r\n";
        public string StringLabel_MemoryLibName { get; set; } = "Memory name";
        public string StringLabel_Opration { get; set; } = "Operation";
        public string StringLabel_SelectYourDomain { get; set; } = "Select your domain";
        public string StringLabel_Today { get; set; } = "Today";
        /// <summary>
        /// These seven texts are found as StringMenu_ plus a menu tag. A tag of
        /// "EBilingualTypeNone" reaches this text, so each bilingual layout's tag must match one of
        /// these names exactly.
        /// </summary>
        public string StringMenu_EBilingualTypeNone { get; set; } = "Translation only";
        public string StringMenu_EBilingualTypeCrossPageAndSourceFirst { get; set; } = "Page by page, source first";
        public string StringMenu_EBilingualTypeCrossPageAndDestinationFirst { get; set; } = "Page by page, translation first";
        public string StringMenu_EBilingualTypeCrossParagraphAndSourceFirst { get; set; } = "Paragraph by paragraph, source first";
        public string StringMenu_EBilingualTypeCrossParagraphAndDestinationFirst { get; set; } = "Paragraph by paragraph, translation first";
        public string StringMenu_EBilingualTypeCrossSentenceAndSourceFirst { get; set; } = "Sentence by sentence, source first";
        public string StringMenu_EBilingualTypeCrossSentenceAndDestinationFirst { get; set; } = "Sentence by sentence, translation first";
        /// <summary>
        /// StringMenu_ keys keep the tag's spelling, lower case included. The tag "texttranslate"
        /// finds StringMenu_texttranslate, and a differently cased property would not match it.
        /// </summary>
        public string StringMenu_Exit { get; set; } = "Exit";
        public string StringMenu_Logout { get; set; } = "Log out";
        public string StringMenu_memoriesandfiles { get; set; } = "Memories and files";
        public string StringMenu_texttranslate { get; set; } = "Text translation";
        public string StringMenu_filestranslate { get; set; } = "Document translation";
        public string StringMenu_converter { get; set; } = "PDF converter";
        public string StringMenu_langsetting { get; set; } = "My languages";
        public string StringMenu_password { get; set; } = "Change password";
        public string StringMenu_chat { get; set; } = "Chat";
        public string StringMenu_settings { get; set; } = "Settings";
        public string StringMenu_about { get; set; } = "About";
        public string StringMenu_fingerset { get; set; } = "Fingerprint server";
        /// <summary>
        /// The interface-language entries use suffixes (zhCN, koKR, enUS, thTH) separate from the
        /// StringFlags_ codes. StringMenu_zhCN and StringFlags_ZS hold the same text under two
        /// keys, so changing one leaves the other as it was.
        /// </summary>
        public string StringMenu_zhCN { get; set; } = "Chinese (Simplified)";
        public string StringMenu_koKR { get; set; } = "Korean";
        public string StringMenu_enUS { get; set; } = "English";
        public string StringMenu_thTH { get; set; } = "Thai";
        public string StringMsg_AddSuccessed { get; set; } = "Added. Add another one?";
        public string StringMsg_AddToMemoryLibSuccessed { get; set; } = "Added to the memory";
        public string StringMsg_Cancel { get; set; } = "Cancel";
        public string StringMsg_CancelTranslateSuccessed { get; set; } = "The translation was canceled.";
        /// <summary>
        /// {0} appears twice and both places take the same argument, the detected language's name.
        /// For example, "French" gives "The text seems to be in French. Translate it from French?"
        /// </summary>
        public string StringMsg_CheckTranslateLangResult { get; set; } = "The text seems to be in {0}. Translate it from {0}?";
        public string StringMsg_Continue { get; set; } = "Continue";
        public string StringMsg_CopySuccessed { get; set; } = "Copied";
        public string StringMsg_Ensure { get; set; } = "OK";
        public string StringMsg_EnterNullText { get; set; } = "Please enter some text.";
        public string StringMsg_EnterSameText { get; set; } = "The text has not changed.";
        public string StringMsg_InputPasswordForModify { get; set; } = "Please enter the passwords.";
        public string StringMsg_ModifyPasswordSuccessed { get; set; } = "The password has been changed.";
        public string StringMsg_PleaseWait { get; set; } = "Coming soon.";
        public string StringMsg_Quit { get; set; } = "Quit";
        public string StringMsg_SelectDefaultDomainType { get; set; } = "Please select a domain.";
        public string StringMsg_SelectNoItems { get; set; } = "Please select at least one item.";
        public string StringMsg_Tip { get; set; } = "Notice";
        public string StringMsg_Translating { get; set; } = "A translation is running; please wait until it ends.";
        public string StringMsg_WordsToMuch { get; set; } = "The text is too long.";
        public string StringGlobalItem_None { get; set; } = "None";
        public string StringView_AllSupportedFilesOrdirectories { get; set; } = "All supported files";
        public string StringView_AutoDetective { get; set; } = "Detect language";
        public string StringView_ConverterSubmit { get; set; } = "Convert";
        public string StringView_ConverterMerge { get; set; } = "Merge";
        public string StringView_ConverterExport { get; set; } = "Export";
        public string StringView_ConverterEncrypt { get; set; } = "Encrypt";
        public string StringView_ExcelFilesOrDirectories { get; set; } = "Excel files";
        public string StringView_FingerDeviceInit { get; set; } = "Starting the fingerprint reader...";
        public string StringView_FingerDeviceInitFailed { get; set; } = "The fingerprint reader could not be started.";
        public string StringView_FingerGetDataFailed { get; set; } = "The fingerprint could not be read.";
        public string StringView_FingerLoginFailed { get; set; } = "Fingerprint sign-in failed.";
        public string StringView_ImageFilesOrDirectories { get; set; } = "Image files";
        public string StringView_LocakedApplicationTips { get; set; } = "TELBEZO was locked after a time without use. Log out to sign in again, or exit.";
        public string StringView_PPtFilesOrDirectories { get; set; } = "PowerPoint files";
        public string StringView_PdfFilesOrDirectories { get; set; } = "PDF files";
        public string StringView_ReadyToGetFingerData { get; set; } = "Place your finger on the reader.";
        /// <summary>
        /// These texts are found as StringView_SecretLevel plus a secret level's name. The suffixes
        /// Secret, Confidential, Cofidancial and Sensitive must match those names exactly, whatever
        /// text each holds.
        /// </summary>
        public string StringView_SecretLevelSecret { get; set; } = "Secret";
        public string StringView_SecretLevelConfidential { get; set; } = "Confidential";
        public string StringView_SecretLevelCofidancial { get; set; } = "Top secret";
        public string StringView_SecretLevelSensitive { get; set; } = "Sensitive";
        public string StringView_TextFilesOrDirectories { get; set; } = "Text files";
        public string StringView_ToValidateFingerData { get; set; } = "Checking the fingerprint...";
        public string StringView_ValidateFingerServerFailed { get; set; } = "The fingerprint server cannot be reached.";
        public string StringView_WordFilesOrDirectories { get; set; } = "Word files";
        public string StringWindow_AddSentencePair { get; set; } = "Add a sentence pair";
        public string StringWindow_FindAndReplace { get; set; } = "Find and replace";

        /// <summary>
        /// Full edition names are found as StringLabel_ plus the edition plus Version. With a
        /// DomainType of "Pro" the key is StringLabel_ProVersion, so each edition needs this key
        /// and its short one below.
        /// </summary>
        public string StringLabel_NormalVersion { get; set; } = "TELBEZO Standard";
        public string StringLabel_ProVersion { get; set; } = "TELBEZO Pro";
        public string StringLabel_BoVersion { get; set; } = "TELBEZO Tibetan";
        public string StringLabel_UgVersion { get; set; } = "TELBEZO Uyghur";
        public string StringLabel_FinancialVersion { get; set; } = "TELBEZO Finance";
        public string StringLabel_LegalContractVersion { get; set; } = "TELBEZO Legal Contracts";
        public string StringLabel_InternationalProjectVersion { get; set; } = "TELBEZO International Engineering";
        public string StringLabel_BiologicalMedicineVersion { get; set; } = "TELBEZO Biomedicine";
        public string StringLabel_PatentVersion { get; set; } = "TELBEZO Patents";
        public string StringLabel_CollegeBaseVersion { get; set; } = "TELBEZO College Basic";
        public string StringLabel_CollegeFlagshipVersion { get; set; } = "TELBEZO College Flagship";
        public string StringLabel_ForeignTradeEBVersion { get; set; } = "TELBEZO Foreign Trade";
        public string StringLabel_MilitaryIntelligenceVersion { get; set; } = "TELBEZO Military Intelligence";
        public string StringLabel_SportsEntertainmentNewsMediaVersion { get; set; } = "TELBEZO Sports and Media";
        public string StringLabel_GovernmentPublicityVersion { get; set; } = "TELBEZO Government Publicity";
        public string StringLabel_ITCommunicationsVersion { get; set; } = "TELBEZO IT and Communications";
        public string StringLabel_MachineryManufacturingVersion { get; set; } = "TELBEZO Equipment Manufacturing";
        public string StringLabel_LightIndustryTextileManufactureVersion { get; set; } = "TELBEZO Light Industry and Textiles";
        /// <summary>
        /// The offline edition's name is OffVersion, so its full key gains Version twice.
        /// StringLabel_OffVersion plus Version makes StringLabel_OffVersionVersion.
        /// </summary>
        public string StringLabel_OffVersionVersion { get; set; } = "TELBEZO Offline";

        /// <summary>
        /// Short edition names are found as StringLabel_ plus the edition as
        /// CacheService.DomainType holds it. For example, "Bo" gives StringLabel_Bo, "Tibetan", and
        /// "Ug" gives StringLabel_Ug, "Uyghur".
        /// </summary>
        public string StringLabel_Normal { get; set; } = "Standard";
        public string StringLabel_Pro { get; set; } = "Pro";
        public string StringLabel_Bo { get; set; } = "Tibetan";
        public string StringLabel_Ug { get; set; } = "Uyghur";
        public string StringLabel_Financial { get; set; } = "Finance";
        public string StringLabel_LegalContract { get; set; } = "Legal Contracts";
        public string StringLabel_InternationalProject { get; set; } = "International Engineering";
        public string StringLabel_BiologicalMedicine { get; set; } = "Biomedicine";
        public string StringLabel_Patent { get; set; } = "Patents";
        public string StringLabel_CollegeBase { get; set; } = "College Basic";
        public string StringLabel_CollegeFlagship { get; set; } = "College Flagship";
        public string StringLabel_ForeignTradeEB { get; set; } = "Foreign Trade";
        public string StringLabel_MilitaryIntelligence { get; set; } = "Military Intelligence";
        public string StringLabel_SportsEntertainmentNewsMedia { get; set; } = "Sports and Media";
        public string StringLabel_GovernmentPublicity { get; set; } = "Government Publicity";
        public string StringLabel_ITCommunications { get; set; } = "IT and Communications";
        public string StringLabel_MachineryManufacturing { get; set; } = "Equipment Manufacturing";
        public string StringLabel_LightIndustryTextileManufacture { get; set; } = "Light Industry and Textiles";
        public string StringLabel_OffVersion { get; set; } = "Offline";

        /// <summary>
        /// Language names are found as StringFlags_ plus the language code in capitals. A code "en"
        /// becomes StringFlags_EN, "English", so every language code offered needs a key here.
        /// </summary>
        public string StringFlags_ZS { get; set; } = "Chinese (Simplified)";
        public string StringFlags_EN { get; set; } = "English";
        /// <summary>
        /// ZS and ZT separate the two Chinese scripts under distinct suffixes. The code's capital
        /// form must equal one of them for the name to be found.
        /// </summary>
        public string StringFlags_ZT { get; set; } = "Chinese (Traditional)";
        public string StringFlags_RU { get; set; } = "Russian";
        public string StringFlags_JA { get; set; } = "Japanese";
        public string StringFlags_KO { get; set; } = "Korean";
        public string StringFlags_FR { get; set; } = "French";
        public string StringFlags_DE { get; set; } = "German";
        public string StringFlags_ES { get; set; } = "Spanish";
        public string StringFlags_PT { get; set; } = "Portuguese";
        public string StringFlags_AR { get; set; } = "Arabic";
        public string StringFlags_IT { get; set; } = "Italian";
        public string StringFlags_TH { get; set; } = "Thai";
        public string StringFlags_VI { get; set; } = "Vietnamese";
        public string StringFlags_LO { get; set; } = "Lao";
        public string StringFlags_FI { get; set; } = "Finnish";
        public string StringFlags_MS { get; set; } = "Malay";
        public string StringFlags_TR { get; set; } = "Turkish";
        public string StringFlags_ID { get; set; } = "Indonesian";
        public string StringFlags_HE { get; set; } = "Hebrew";
        public string StringFlags_PL { get; set; } = "Polish";
        public string StringFlags_NL { get; set; } = "Dutch";
        public string StringFlags_NO { get; set; } = "Norwegian";
        public string StringFlags_CS { get; set; } = "Czech";
        public string StringFlags_DA { get; set; } = "Danish";
        public string StringFlags_BG { get; set; } = "Bulgarian";
        public string StringFlags_FA { get; set; } = "Persian";
        public string StringFlags_UG { get; set; } = "Uyghur";
        public string StringFlags_BO { get; set; } = "Tibetan";
        public string StringFlags_MN { get; set; } = "Mongolian";
        public string StringFlags_II { get; set; } = "Yi";
        public string StringFlags_MY { get; set; } = "Burmese";
        public string StringFlags_SR { get; set; } = "Serbian";
        public string StringFlags_HI { get; set; } = "Hindi";
        public string StringFlags_KM { get; set; } = "Khmer";
        public string StringFlags_TA { get; set; } = "Tamil";
        public string StringFlags_BE { get; set; } = "Belarusian";
        public string StringFlags_EL { get; set; } = "Greek";
        /// <summary>
        /// A language code added elsewhere needs a matching StringFlags_ key here too, named by
        /// that code in capitals, before its name can be shown.
        /// </summary>
        public string StringFlags_UR { get; set; } = "Urdu";
    }
}
