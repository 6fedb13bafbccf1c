/*
 * Time units a report can group by; Day is 0 and Hour is 3.
 */
namespace Core.Model.Bll.Report
{
    public enum DateMode
    {
        Day,
        Month,
        Year,
        Hour
    }
}
