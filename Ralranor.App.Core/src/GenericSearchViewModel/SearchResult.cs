using System.Collections.Generic;

namespace Ralranor.App.Core.GenericSearchViewModel
{
    /// <summary>
    /// Items found by an ISearchProvider; IsEmpty is true when nothing was found or no search ran.
    /// </summary>
    public class SearchResult<TItemType> where TItemType : class
    {
        public SearchResult(IEnumerable<TItemType> results, bool isEmpty)
        {
            Results = results;
            IsEmpty = isEmpty;
        }

        public IEnumerable<TItemType> Results { get; }

        public bool IsEmpty { get; }
    }
}
