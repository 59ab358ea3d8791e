// Stand-in for PagedList's StaticPagedList<T> (not served by any registry): one page of items that
// were already cut by the data layer, with the page figures a pager needs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace PagedList
{
    public class StaticPagedList<T> : IEnumerable<T>
    {
        private readonly List<T> subset;

        public StaticPagedList(IEnumerable<T> subset, int pageNumber, int pageSize, int totalItemCount)
        {
            this.subset = new List<T>(subset ?? new T[0]);
            PageNumber = pageNumber;
            PageSize = pageSize;
            TotalItemCount = totalItemCount;
            PageCount = pageSize > 0 ? (int)Math.Ceiling(totalItemCount / (double)pageSize) : 0;
        }

        public int PageNumber { get; private set; }
        public int PageSize { get; private set; }
        public int TotalItemCount { get; private set; }
        public int PageCount { get; private set; }
        public bool HasPreviousPage { get { return PageNumber > 1; } }
        public bool HasNextPage { get { return PageNumber < PageCount; } }

        public IEnumerator<T> GetEnumerator() { return subset.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
