/*
 * Non-generic search view model contract with a search term, a success flag, and select, clear and
 * back commands; the generic contract adds a search command typed to the item.
 */
using System.ComponentModel;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Core.GenericSearchViewModel
{
    public interface ISearchViewModel : IViewModel, INotifyPropertyChanged
    {
        string SearchTerm { get; set; }

        bool SearchSuccess { get; set; }

        ICommand SelectItemCommand { get; }

        ICommand ClearSearchCommand { get; }

        ICommand BackCommand { get; }

    }

    public interface ISearchViewModel<TItemType> where TItemType : class
    {
        SearchAndFilterCommand<TItemType> SearchCommand { get; }
    }
}
