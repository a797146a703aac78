namespace Ralranor.App.Core.Contracts
{
    using System.ComponentModel;
    using System.Threading.Tasks;

    /// <summary>
    /// List adapter.
    /// </summary>
    public interface IListAdapter
    {
        /// <summary>
        /// Updates the adapter view.
        /// </summary>
        void UpdateAdapterView();
    }

    /// <summary>
    /// Factory of ListAdapter.
    /// </summary>
    public interface IListAdapterFactory
    {
        /// <summary>
        /// Create a new IListAdapter async.
        /// </summary>
        /// <param name="view">View.</param>
        /// <param name="dataSource">DataSource.</param>
        /// <param name="viewModel">ViewModel</param>
        Task<IListAdapter> CreateAdapterAsync(object view, IDataSource dataSource, INotifyPropertyChanged viewModel);
    }
}
