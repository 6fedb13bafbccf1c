/*
 * Holds an organization graph report as three lists: consumption per CreateTime, per-user totals
 * and per-language-pair totals. The file also defines GraphReportParam, the StartDate/EndDate base
 * class inherited by the general-view, organization and system report parameter classes.
 */
using System;
using System.Collections.Generic;

namespace Core.Model.Bll.Report
{
    public class OrgGraphReportResult
    {
        public IList<OrgGraphReportMain> Main { get; set; }

        public IList<OrgGraphReportUserTop> UserTop { get; set; }

        public IList<OrgGraphReportLanguageTop> LanguageTop { get; set; }
    }

    public class OrgGraphReportMain
    {
        public string CreateTime { get; set; }
        public int ConsumeWordsCount { get; set; }
    }

    public class OrgGraphReportUserTop
    {
        public ulong UserId { get; set; }
        public int ConsumeWordsCount { get; set; }
    }

    public class OrgGraphReportLanguageTop
    {
        public LanguageType SrcLanguage { get; set; }
        public LanguageType TgtLanguage { get; set; }
        public int ConsumeWordsCount { get; set; }

        public string LangDirecDesc
        {
            get
            {
                // Follows the same rule as FileTranslateDetailResult.LangDirecDesc, but joins with
                // => instead of ->; an undefined source yields 无.
                if (SrcLanguage != LanguageType.undefined)
                {
                    return $"{SrcLanguage.GetDescription(true)}=>{TgtLanguage.GetDescription(true)}";
                }

                return "无";
            }
        }
    }

    public class GraphReportParam
    {
        public DateTimeOffset StartDate { get; set; }
        public DateTimeOffset EndDate { get; set; }
    }
}
