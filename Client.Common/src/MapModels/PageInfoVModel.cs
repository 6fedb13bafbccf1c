using Client.Base.ModelBase;

namespace Client.MapModels
{
    /// <summary>
    /// The pager of a list: the page shown (from 1; 0 when the list is empty), the page size and
    /// the totals of the last load.
    /// </summary>
    public class PageInfoVModel : ModelBase
    {
        private int _index;
        private int _size;
        private int _totalCount;
        private int _totalPages;
        private bool _isIndexChanged;

        public int Index { get => _index; set => SetProperty(ref _index, value); }
        public int Size { get => _size; set => SetProperty(ref _size, value); }
        public int TotalCount { get => _totalCount; set => SetProperty(ref _totalCount, value); }
        public int TotalPages { get => _totalPages; set => SetProperty(ref _totalPages, value); }
        public bool IsIndexChanged { get => _isIndexChanged; set => SetProperty(ref _isIndexChanged, value); }
    }
}
