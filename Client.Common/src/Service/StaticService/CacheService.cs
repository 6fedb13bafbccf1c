using System.Collections.Generic;
using Client.EntityModels.Login;
using Client.MapModels;
using Core.Model;

namespace Client.Service.StaticService
{
    /// <summary>
    /// What the client keeps in memory while it runs: the signed-in user, the edition and the
    /// user's current choices. The sign-in fills User and DomainType.
    /// </summary>
    public class CacheService
    {
        public static string CustomDomain { get; set; }
        public static string CustomPort { get; set; }

        public static CacheService Current { get; } = new CacheService();

        public UserInfoVModel User { get; set; }

        /// <summary>
        /// The user's edition, such as "Normal", "Pro", "Bo" or "Ug".
        /// </summary>
        public string DomainType { get; set; }
        public string LoginVersionType { get; set; }
        public int DVersionID { get; set; }
        public short SecretLevel { get; set; }

        public bool IsOffVersion { get; set; }
        public OffType OffType { get; set; }
        /// <summary>
        /// The only language codes an offline edition offers.
        /// </summary>
        public IEnumerable<string> OffVersionLangCodes { get; set; } = new List<string>();
        public bool IsProVersion { get; set; }
        public bool IsForeignVersion { get; set; }
        public bool IsCustom { get; set; }
        public string CustomName { get; set; }
        public string CustomNameShort { get; set; }
        public IEnumerable<string> CustomFiles { get; set; } = new List<string>();
        public string DomainPathUnique { get; set; }
        public bool IsSepicalLang { get; set; }
        public string SepicalLang { get; set; }
        public bool IsDebug { get; set; }
        public bool IsAdminDebug { get; set; }
        public bool IsPreView { get; set; }

        public CurrentViewProcess ViewProcess { get; set; }
        public List<FlagInfoVModel> Flags { get; set; }
        public TranslateMode TranslateMode { get; set; }
        public DoubleLangEnum DoubleLangEnum { get; set; }
        public TgtFileTypeForPdfOrImage TranslateSelectFileType { get; set; }
        public ShiftType ShiftType { get; set; }
        public int? SplitPages { get; set; }
        public bool IsTranslating { get; set; }
        public bool IsBatchTranslate { get; set; }
        public bool IsDragToTranslating { get; set; }
        public ulong MemoryLibId { get; set; }

        /// <summary>
        /// The history file whose pairs are shown.
        /// </summary>
        public FileInfoVModel FileLib { get; set; }
        public ShowMainType ShowMainType { get; set; }
        public string FindText { get; set; }
        public string ReplaceText { get; set; }
        public double ImageOpacity { get; set; }
        public bool IsFingerLoginFailed { get; set; }
        public bool IsSinmpleWindowsSelectFilesWindowShow { get; set; }
    }
}
