/*
 * Generic search view model contract, set up with a search provider for the item type and a
 * handler that takes an item.
 */
using Ralranor.App.Core.Architecture;
using System;

namespace Ralranor.App.Core.GenericSearchViewModel
{
    public interface IGenericSearchViewModel<TItemType> : ISearchViewModel, ISearchViewModel<TItemType>
        where TItemType : class
    {
        void Setup(ISearchProvider<TItemType> searchProvider, Action<TItemType> itemSelectedHandler);
    }
}
