/*
 * Organization report totals plus top-user, top-language and trend lists; the UserTranslateTop row
 * type is defined with the system report types.
 */
using System.Collections.Generic;

namespace Core.Model.Bll.Report
{
    public class OrganizationGraphReportResult
    {
        public decimal AllTranslateCount { get; set; }
        public int AllLanguageCount { get; set; }

        public List<UserTranslateTop> UserTranslateTop { get; set; }

        public List<LanguageTop> LanguageTop { get; set; }

        public List<TranslateTrend> TranslateTrend { get; set; }
    }
}
