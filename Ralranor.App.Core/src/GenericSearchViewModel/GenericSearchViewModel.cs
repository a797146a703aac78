/*
 * Runs a dialog that searches for items of one type and passes the chosen item to a handler
 * supplied by the caller. The constructor builds the clear and back commands. Setup must run
 * before searching or selecting, because it creates the search command, the results data source
 * over that command's results, and the selection command. It also hooks their change events so
 * bindings on the results, their count and their emptiness refresh.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;
using Ralranor.App.Core.Storage.DataSources;

namespace Ralranor.App.Core.GenericSearchViewModel
{
    public class GenericSearchViewModel<TItemType> : ViewModel, IGenericSearchViewModel<TItemType>
        where TItemType : class
    {
        protected Action<TItemType> _itemSelectedHandler;

        protected IAppLog AppLog { get; }

        public GenericSearchViewModel(ICoreApp coreApp, IAppLog appLog)
            : base(coreApp)
        {
            ClearSearchCommand = new ActionCommand(() => SearchTerm = string.Empty);

            // Closes the dialog without calling the selection handler.
            BackCommand = new AsyncCommand(async () => { await Presenter.DismissDialogAsync(this); });

            AppLog = appLog;
        }

        public void Setup(ISearchProvider<TItemType> searchProvider, Action<TItemType> itemSelectedHandler)
        {
            SearchCommand = new SearchAndFilterCommand<TItemType>(this, searchProvider, AppLog);

            SelectItemCommand = new AsyncCommand(async (object[] parameters) =>
            {
                // Only the first command parameter is used. If OnSelectItemAsync yields null, for
                // example for a parameter of another type, the dialog stays open and the handler
                // is not called. On success the handler runs before the dialog is dismissed.
                if (await OnSelectItemAsync(parameters?.FirstOrDefault()) is { } selectedItem)
                {
                    itemSelectedHandler(selectedItem);
                    await Presenter.DismissDialogAsync(this);
                }
            });
            
            // Stored next to the copy captured by the lambda above, so derived classes can reach
            // the handler.
            _itemSelectedHandler = itemSelectedHandler;
            Results = new InMemoryDataSource<TItemType>(SearchCommand.Results);
            // Raised again as a change of the SearchCommand property, so bindings to its nested
            // state refresh.
            SearchCommand.PropertyChanged += (_, _) => OnPropertyChanged(nameof(SearchCommand));
            Results.DataSourceChanged += Results_DataSourceChanged;
            SearchSuccess = true;
        }

        public ICommand SelectItemCommand { get; private set; }

        public ICommand ClearSearchCommand { get; }

        public ICommand BackCommand { get; }

        /// <summary>
        /// Before Setup, Results is null, so HasResults is false and ResultCount is 0.
        /// </summary>
        public bool HasResults => Results?.Count > 0;

        public int ResultCount => Results?.Count ?? 0;

        public IDataSource Results { get; private set; }

        public SearchAndFilterCommand<TItemType> SearchCommand { get; private set; }

        public string SearchTerm
        {
            get => Get<string>();
            set => Set(value);
        }

        public bool SearchSuccess
        {
            get => Get<bool>();
            set => Set(value);
        }

        /// <summary>
        /// Derived classes can override this to map the raw parameter to an item. Returning null
        /// cancels the selection.
        /// </summary>
        protected virtual Task<TItemType> OnSelectItemAsync(object selectedItem)
        {
            return selectedItem is TItemType castedItem ? Task.FromResult(castedItem) : Task.FromResult<TItemType>(null);
        }

        protected virtual void Results_DataSourceChanged(object sender, EventArgs e)
        {
            OnManyPropertiesChanged(nameof(Results), nameof(ResultCount), nameof(HasResults));
        }
    }
}
