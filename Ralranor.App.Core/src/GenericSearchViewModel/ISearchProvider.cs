using System.Threading.Tasks;

namespace Ralranor.App.Core.GenericSearchViewModel
{
    /// <summary>
    /// Supplies search results for one item type to the generic search view model.
    /// </summary>
    public interface ISearchProvider<TItemType> where TItemType : class
    {
        /// <summary>
        ///     Returns whether the conditions are satisfied so that searching makes sense in the first place.
        /// </summary>
        bool SearchConditionSatisfied(string searchString);

        /// <summary>
        ///     Searches for an item of type "TItemType".
        /// </summary>
        /// <param name="searchString">Input for search query</param>
        /// <returns>Task that provides the search result.</returns>
        Task<SearchResult<TItemType>> Search(string searchString);
    }
}
