/*
 * System-wide report result holding a total translation count and a language count, plus lists of
 * top organizations, top language pairs, trend points and a usage ranking. The file also defines
 * the row types for these lists, the top-user row used by the organization result, and a per-user
 * consumption overview row.
 */
using System.Collections.Generic;

namespace Core.Model.Bll.Report
{
    public class SystemGeneralViewGraphReportResult
    {
        public decimal AllTranslateCount { get; set; }
        public int AllLanguageCount { get; set; }

        public List<OrganizationTranslateTop> OrgTranslateTop { get; set; }

        public List<LanguageTop> LanguageTop { get; set; }

        public List<TranslateTrend> TranslateTrend { get; set; }

        public List<RankOfUseTranslate> RankOfUseTranslate { get; set; }
    }

    public class OrganizationTranslateTop
    {
        public ulong OrganizationId { get; set; }
        public string OrganizationName { get; set; }

        public decimal TranslateCount { get; set; }
    }

    public class UserTranslateTop
    {
        public ulong UserId { get; set; }
        public string UserName { get; set; }

        public decimal TranslateCount { get; set; }
    }

    public class RankOfUseTranslate
    {
        public ulong UserId { get; set; }
        public string UserName { get; set; }

        /// <summary>
        /// This count is an int, while the top-list rows use a decimal TranslateCount.
        /// </summary>
        public int TranslateCount { get; set; }
    }

    public class UserConsumeOverviewResult
    {
        public ulong UserId { get; set; }
        public string UserName { get; set; }
        public ulong OrgId { get; set; }
        public string OrgName { get; set; }
        public int ConsumWordsCount { get; set; }
        /// <summary>
        /// Both times are strings, so whoever fills the row chooses their format.
        /// </summary>
        public string RecentUseOfTranslationTime { get; set; }
        public string ActiveTheAccountTime { get; set; }
    }
}
