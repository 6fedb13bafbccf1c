using System.Collections.Generic;

namespace Client.Common.Base
{
    /// <summary>
    /// Hands out a list's items a range at a time, for a list that loads them as they come into view.
    /// </summary>
    public interface IItemsProvider<T>
    {
        int FetchCount();

        IList<T> FetchRange(int startIndex, int count);
    }
}
