namespace Ralranor.App.Core.Contracts
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    /// <summary>
    /// Data source for lists
    /// </summary>
    public interface IDataSource : IEnumerable
    {
        /// <summary>
        /// Gets the number of items
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Gets the type of the items
        /// </summary>
        Type ItemType { get; }

        /// <summary>
        /// Gets or sets the task deleting an item
        /// </summary>
        Func<object, Task<bool>> DeleteItemTask { get; set; }

        /// <summary>
        /// Gets or sets the function checking if an item is deletable
        /// </summary>
        Func<object, bool> IsItemDeletable { get; set; }

        /// <summary>
        /// Gets or sets the task adding items at the bottom
        /// </summary>
        Func<Task> AddItemsBottomTask { get; set; }

        /// <summary>
        /// Clears the data source
        /// </summary>
        void Clear();

        /// <summary>
        /// Raised when the data source changed
        /// </summary>
        event EventHandler DataSourceChanged;

        /// <summary>
        /// Gets the item at the given index
        /// </summary>
        object GetItemAt(int index);

        /// <summary>
        /// Raises the data source changed event
        /// </summary>
        void NotifyDataSourceChanged();
    }

    /// <summary>
    /// Typed data source for lists
    /// </summary>
    public interface IDataSource<out TDataType> : IDataSource, IEnumerable, IEnumerable<TDataType>
    {
        /// <summary>
        /// Gets the item at the given index
        /// </summary>
        TDataType this[int index] { get; }

        /// <summary>
        /// Raised when the data source was cleared
        /// </summary>
        event EventHandler Cleared;
    }

    /// <summary>
    /// Changeable data storage
    /// </summary>
    public interface IDataStorage<TDataType> : IDataSource<TDataType>, IDataSource, IEnumerable, IEnumerable<TDataType>
    {
        /// <summary>
        /// Adds the item
        /// </summary>
        void Add(TDataType item);

        /// <summary>
        /// Gets all items
        /// </summary>
        IQueryable<TDataType> GetAll();

        /// <summary>
        /// Removes the item
        /// </summary>
        bool Remove(TDataType item);

        /// <summary>
        /// Inserts the item at the given index
        /// </summary>
        void Insert(TDataType item, int index);
    }
}
