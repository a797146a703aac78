/*
 * Asynchronous delegate that receives a generic search view model and one of its items.
 */
using System.Threading.Tasks;

namespace Ralranor.App.Core.GenericSearchViewModel
{
    public delegate Task ItemSelectionHandler<TItemType>(GenericSearchViewModel<TItemType> searchViewModel, TItemType item) where TItemType : class;
}
