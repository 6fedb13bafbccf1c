/*
 * Organization report input: optional organization and user ids, a DateMode, and the inherited
 * range.
 */
namespace Core.Model.Bll.Report
{
    public class OrganizationGraphReportParam : GraphReportParam
    {
        public ulong? OrganizationId { get; set; }

        public ulong? UserId { get; set; }

        public DateMode DateMode { get; set; }
    }
}
