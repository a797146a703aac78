using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Core.Storage.DataSources
{
	/// <summary>
	/// Base class for data sources.
	/// </summary>
	public abstract class DataSourceBase<TDataType> : IDataSource<TDataType>
	{
        /// <summary>
        /// Backing delegate for the Cleared event; subscribers are notified after OnClear has
        /// emptied the data.
        /// </summary>
        event EventHandler ClearedEvent;

		public abstract TDataType this[int index]
		{
			get;
		}

		public Type ItemType
		{
			get { return typeof(TDataType); }
		}


		public void Clear()
		{
			OnClear();
			// Runs after OnClear, so handlers see the already emptied source.
			ClearedEvent?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Called if the data source is cleared.
		/// </summary>
		public event EventHandler Cleared
		{
			add    { ClearedEvent += value; }
			remove { ClearedEvent -= value; }
		}

		public object GetItemAt(int index)
		{
			// Only the upper bound is checked, so an index at or past Count yields null while a
			// negative index still goes to the indexer.
			if (index < Count)
				return this[index];
			return null;
		}

		/// <summary>
		/// Occurs, when the data source was changed.
		/// </summary>
		public event EventHandler DataSourceChanged;


		public void NotifyDataSourceChanged()
		{
			OnDataSourceChanged();
		}

		/// <summary>
		/// Gets the enumerator.
		/// </summary>
		/// <returns>The enumerator.</returns>
		public abstract IEnumerator<TDataType> GetEnumerator();


		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>
		/// gets the count.
		/// </summary>
		public abstract int Count
		{
			get;
		}

		protected abstract void OnClear();

		protected void OnDataSourceChanged()
		{
			DataSourceChanged?.Invoke(this, EventArgs.Empty);
		}

        public Func<object, Task<bool>> DeleteItemTask
		{
            get;
            set;
		}

        public Func<Task> AddItemsBottomTask
		{
			get;
			set;
		}

        public Func<object, bool> IsItemDeletable
		{
            get;
            set;
		}
	}
}
