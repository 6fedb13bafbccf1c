/*
 * Shows a provider's items in a list view without loading them all at once. The indexer is the
 * only place pages are requested: enumeration and CopyTo read through it, while IndexOf and
 * Contains search only the pages already stored. The page dictionary, guarded by locking it, is
 * shared between the reading thread and the posted completion; a null entry marks a page whose
 * fetch has begun.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Threading;
using System.Threading.Tasks;

namespace Client.Common.Base
{
    /// <summary>
    /// A read-only list of a provider's items for a virtualising view: the count is fetched at
    /// once, the items a page at a time when a row of the page is first read. A page loads on a
    /// worker thread; until it is in, its rows read as default(T), and then the list tells its view
    /// (on the thread that read the row) to read them again.
    /// </summary>
    public class AsyncVirtualizingCollection<T> : IList, INotifyCollectionChanged
    {
        private readonly IItemsProvider<T> _provider;
        private readonly int _pageSize;
        private readonly int _count;
        private readonly Dictionary<int, IList<T>> _pages = new Dictionary<int, IList<T>>();

        public AsyncVirtualizingCollection(IItemsProvider<T> provider, int pageSize)
        {
            _provider = provider;
            _pageSize = pageSize;
            // The count is fetched once, on the constructing thread, so later changes in the
            // provider's count are not seen.
            _count = provider.FetchCount();
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public int Count => _count;

        public object this[int index]
        {
            get
            {
                // With a page size of 20, index 45 falls in page 2 at offset 5 (45 % 20), and that
                // page's fetch starts at row 40.
                var page = index / _pageSize;
                lock (_pages)
                {
                    if (_pages.TryGetValue(page, out var items))
                    {
                        // A null page is still loading, so its rows read as default until the
                        // fetch posts its items.
                        return items == null ? default(T) : items[index % _pageSize];
                    }
                    // Storing null before the lock is released means a second read of this page
                    // finds the entry and starts no second fetch.
                    _pages[page] = null;
                }
                // Without a current context, a new SynchronizationContext posts the completion to
                // the thread pool instead.
                var context = SynchronizationContext.Current ?? new SynchronizationContext();
                Task.Run(() => _provider.FetchRange(page * _pageSize, _pageSize)).ContinueWith(t => context.Post(_ =>
                {
                    lock (_pages)
                    {
                        _pages[page] = t.Result;
                    }
                    // Reset makes the view read every row again, not just the new page's.
                    CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                }, null), TaskContinuationOptions.OnlyOnRanToCompletion);
                return default(T);
            }
            set => throw new NotSupportedException();
        }

        public bool IsReadOnly => true;
        public bool IsFixedSize => true;
        public object SyncRoot => this;
        public bool IsSynchronized => false;

        public int IndexOf(object value)
        {
            if (!(value is T item))
            {
                return -1;
            }
            lock (_pages)
            {
                foreach (var page in _pages)
                {
                    // Pages still loading are skipped, so only items of loaded pages can be found.
                    var index = page.Value?.IndexOf(item) ?? -1;
                    if (index >= 0)
                    {
                        return page.Key * _pageSize + index;
                    }
                }
            }
            return -1;
        }

        public bool Contains(object value) => IndexOf(value) >= 0;

        /// <summary>
        /// Reading each row through the indexer starts the fetch of every page not yet requested.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            for (var i = 0; i < _count; i++)
            {
                yield return this[i];
            }
        }

        public void CopyTo(Array array, int index)
        {
            for (var i = 0; i < _count; i++)
            {
                array.SetValue(this[i], index + i);
            }
        }

        public int Add(object value) => throw new NotSupportedException();
        public void Clear() => throw new NotSupportedException();
        public void Insert(int index, object value) => throw new NotSupportedException();
        public void Remove(object value) => throw new NotSupportedException();
        public void RemoveAt(int index) => throw new NotSupportedException();
    }
}
