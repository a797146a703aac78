using System;
using System.Collections.Generic;
using System.Linq;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Core.Storage.DataSources
{
	/// <summary>
	/// In-Memory-DataSource.
	/// </summary>
	public class InMemoryDataSource<TDataType> : DataSourceBase<TDataType>, IDataStorage<TDataType>
    {
		readonly ObservableList<TDataType> _data;

		/// <summary>
		/// Creates a new instance of the InMemoryDataSource class with the given data.
		/// </summary>
		/// <param name="data">The source data for the DataSource.</param>
		public InMemoryDataSource(IList<TDataType> data)
		{
			// A null list becomes an empty list, so the source always has backing storage.
			if (data == null)
				data = new List<TDataType>();
			// An ObservableList passed in is shared rather than copied, so outside changes to it
			// are seen here and raise DataSourceChanged.
			var list = data as ObservableList<TDataType>;
			if (list != null)
				_data = list;
			else
				_data = new ObservableList<TDataType>(data);

			// List changes are forwarded as DataSourceChanged; the methods below also raise it
			// themselves, so subscribers may be notified more than once per change.
			_data.ListChanged += (s, e) => OnDataSourceChanged();
		}

		public override TDataType this[int index]
		{
			get { return _data[index]; }
		}
		/// <summary>
		/// Retrieves IQueryable list of TDataType 
		/// </summary>
		public IQueryable<TDataType> GetAll()
		{
			return _data.Select(i => i).AsQueryable();
		}

		public void Add(TDataType item)
		{
			_data.Add(item);
			OnDataSourceChanged();
		}

		public bool Remove(TDataType item)
		{
			var result = _data.Remove(item);
			// Raised even when nothing was removed, so listeners cannot rely on the event meaning
			// a real change.
			OnDataSourceChanged();
			return result;
		}

		public void Insert(TDataType item, int index)
		{
			_data.Insert(index, item);
			OnDataSourceChanged();
		}

		/// <summary>
		/// gets the count.
		/// </summary>
		public override int Count
		{
			get { return _data.Count; }
		}

		/// <summary>
		/// Gets the enumerator.
		/// </summary>
		/// <returns>The enumerator.</returns>
		public override IEnumerator<TDataType> GetEnumerator()
		{
			return _data.GetEnumerator();
		}

		protected override void OnClear()
		{
			_data.Clear();
			OnDataSourceChanged();
		}
	}

	/// <summary>
	/// Selection is tracked through each item's IsSelected flag, and items are matched by Id rather
	/// than by reference.
	/// </summary>
	public class SingleSelectableItemInMemoryDataSource<T, U> : InMemoryDataSource<T> where T : ISelectableItem<U>
	{
		public SingleSelectableItemInMemoryDataSource(ObservableList<T> data) : base(data)
		{
		}

		/// <summary>
		/// Returns current Selected Item
		/// </summary>
		/// <returns>The current Selected Item or null if no item is selected.</returns>
		public T GetCurrentSelectedItem()
		{
			// Returns default(T) when no item is selected; for a value type that is not null.
			return this.FirstOrDefault(item => item.IsSelected);
		}

		/// <summary>
		/// Occurs if the selected Item in the collection changed. The event is only called here if SelectItem is triggered.
		/// The event is called with null if DeSelectAll is triggered
		/// </summary>
		public event SelectedItemChangedEventHandler SelectedItemChanged;
		public delegate void SelectedItemChangedEventHandler(object sender, T newSelectedItem);

		/// <summary>
		/// Selects the given item and unselects all others and moves it to the first place in the array.
		/// </summary>
		/// <param name="itemToSelect">The item to select.</param>
		public void SelectItem(T itemToSelect)
		{
			foreach (T dataItem in this)
			{
				// Every item whose Id equals the given Id is marked selected, so duplicate Ids
				// leave several items selected.
				dataItem.IsSelected = (dataItem.Id == itemToSelect.Id);
			}

			// The first item with that Id is moved to index 0; if remove fails it stays where it
			// is, and the event still fires with it.
			var xmlBox = this.FirstOrDefault(item => item.Id == itemToSelect.Id);
			var removeSuccess = Remove(xmlBox);
			if(removeSuccess)
				Insert(xmlBox, 0);

			SelectedItemChanged?.Invoke(this, xmlBox);
		}

		public void DeSelectAll()
		{
			foreach (T dataItem in this)
			{
				dataItem.IsSelected = false;
			}

			// Passes default(T) to signal that nothing is selected.
			SelectedItemChanged?.Invoke(this, default(T));
		}
	}
}
