using System.Collections.Generic;
using Core.Model;

namespace Core.ClientService.Model
{
    /// <summary>
    /// One page (PageIndex from 0) of the user's files, filtered and sorted.
    /// </summary>
    public class FileLibParam
    {
        public FileLibFilterParam FilterParam { get; set; }
        public FileLibOrderParam OrderParam { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
    }

    /// <summary>
    /// Null or empty members do not filter (the offline WH edition sends the file types and secret
    /// levels checked, none when no filter is on).
    /// </summary>
    public class FileLibFilterParam
    {
        public string Name { get; set; }
        public List<FileType> FileTypes { get; set; }
        public List<SecretLevel> SecretLevels { get; set; }
    }

    /// <summary>
    /// The first non-null member, in this order, sorts the list; with none set the newest file
    /// comes first.
    /// </summary>
    public class FileLibOrderParam
    {
        public bool? IsCreateTimeAsc { get; set; }
        public bool? IsFileNameAsc { get; set; }
        public bool? IsMemoryCountAsc { get; set; }
        public bool? IsSrcLanguageAsc { get; set; }
        public bool? IsSecretLevelAsc { get; set; }
    }

    public class PageResult<T>
    {
        public List<T> Result { get; set; }
        public int TotalCount { get; set; }
    }
}
