// Replacement for the MvcPaging library, which no registry here serves: only what the admin
// site calls, written from its callers. ToPagedList runs the count and the one page's query
// against the source query itself.
using System;
using System.Collections.Generic;
using System.Linq;

namespace MvcPaging
{
    public interface IPagedList
    {
        int PageIndex { get; }
        int PageSize { get; }
        int PageCount { get; }
        int TotalItemCount { get; }
    }

    public interface IPagedList<T> : IPagedList, IList<T>
    {
    }

    public class PagedList<T> : List<T>, IPagedList<T>
    {
        public PagedList(IQueryable<T> source, int pageIndex, int pageSize)
        {
            PageIndex = pageIndex;
            PageSize = pageSize;
            TotalItemCount = source.Count();
            PageCount = (int)Math.Ceiling(TotalItemCount / (double)pageSize);
            AddRange(source.Skip(pageIndex * pageSize).Take(pageSize));
        }

        public int PageIndex { get; private set; }
        public int PageSize { get; private set; }
        public int PageCount { get; private set; }
        public int TotalItemCount { get; private set; }
    }

    public static class PagingExtensions
    {
        /// <param name="pageIndex">The zero-based page.</param>
        public static IPagedList<T> ToPagedList<T>(this IQueryable<T> source, int pageIndex, int pageSize)
        {
            return new PagedList<T>(source, pageIndex, pageSize);
        }
    }
}
