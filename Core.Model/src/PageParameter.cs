namespace Core.Model
{
    /// <summary>
    /// Paging of a list request: the zero-based page and its size.
    /// </summary>
    public class PageParameter
    {
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
    }
}
