/*
 * Adds nothing to GraphReportParam, so the system overview takes only the date range.
 */
namespace Core.Model.Bll.Report
{
    public class SystemGeneralViewGraphReportParam : GraphReportParam
    {

    }
}
