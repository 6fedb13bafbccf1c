/*
 * Adds an optional organization id and a DateMode to the inherited range.
 */
namespace Core.Model.Bll.Report
{
    public class GeneralViewGraphReportParam:GraphReportParam
    {
        public ulong? OrgId { get; set; }

        public DateMode DateType { get; set; }
    }
}
