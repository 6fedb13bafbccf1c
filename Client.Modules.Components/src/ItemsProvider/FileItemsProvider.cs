using Client.Common.Base;
using Client.Service.LocalService;
using System.Collections.Generic;
using System.Linq;

namespace Client.Modules.Components.ItemsProvider
{
    /// <summary>
    /// Serves fixed pages of a file list to a virtualised view.
    /// </summary>
    public class FileItemsProvider : IItemsProvider<MFModel>
    {
        /// <summary>
        /// Total number of items present in the list
        /// </summary>
        private readonly int _count;

        /// <summary>
        /// The source list of items. From this list only the requested 
        /// range of elements are returned by FetchRange
        /// </summary>
        private IList<MFModel> SourceLists;

        /// <summary>
        /// Constructs a fixed item provider from an input list
        /// </summary>
        /// <param name="sourceLists">The list from which items have to be fetched</param>
        public FileItemsProvider(IList<MFModel> sourceLists)
        {
            // The count is taken once here, so later changes to the source list are not reflected
            // by FetchCount.
            _count = sourceLists.Count;
            SourceLists = sourceLists;
        }


        /// <summary>
        /// Refreshes and fetches total item count that the list holds
        /// </summary>        
        public int FetchCount()
        {
            return _count;
        }

        /// <summary>
        /// Returns a range of items from a list
        /// </summary>
        /// <param name="startIndex">The index of the first item to return</param>
        /// <param name="count">The number of items that your provider should return</param>
        /// <returns>A range of items</returns>
        public IList<MFModel> FetchRange(int startIndex, int count)
        {
            // Skip and Take clamp at the end, so a range past the last item returns fewer items or
            // an empty list.
            return SourceLists.Skip(startIndex).Take(count).ToList();
        }
    }
}
