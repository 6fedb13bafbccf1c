/*
 * Paging parameters inherited from PageParameter, a start and end date, nullable user,
 * organization, language and file-library filters, and a flag for descending creation-time order.
 */
using System;

namespace Core.Model.Bll.Report
{
    public class FileTranslateDetailParam:PageParameter
    {
        public ulong? UserId { get; set; }
        public ulong? OrganizationId { get; set; }
        public DateTimeOffset StartDate { get; set; }
        public DateTimeOffset EndDate { get; set; }
        public LanguageType? SrcLanguageType { get; set; }
        public LanguageType? TgtLanguageType { get; set; }
        public long? FileLibId { get; set; }
        public bool IsCreateTimeDesc { get; set; }
    }
}
