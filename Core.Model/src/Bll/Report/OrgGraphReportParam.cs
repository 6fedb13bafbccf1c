/*
 * Organization graph input: a required OrgId (default 0), an optional OptId, and a date range.
 */
using System;

namespace Core.Model.Bll.Report
{
    public class OrgGraphReportParam
    {
        public ulong? OptId { get; set; }
        public ulong OrgId { get; set; }
        public DateTimeOffset StartDate { get; set; }
        public DateTimeOffset EndDate { get; set; }
    }
}
