using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Ralranor.App.Core.Collections
{
    /// <summary>
    /// Provides a list that will trigger events (e.g. Changed) if the list gets modified.
    /// </summary>
    /// <typeparam name="TItem">Type of items stored inside the list</typeparam>
    public class ObservableList<TItem> : IList<TItem>
    {
        //----------------------------------------------------------------------
        public event EventHandler ListChanged;

        /// <summary>
        /// Private backing list; all changes go through this class so that ListChanged can be
        /// raised.
        /// </summary>
        private readonly List<TItem> _listOfItems;

        /// <summary>
        /// Initializes a new instance of the ObservableList class
        /// </summary>
        public ObservableList()
        {
            _listOfItems = new List<TItem>();

        }

        public ObservableList(IList<TItem> listOfItems)
        {
            // Copies the given list, so later changes to the source are not seen and raise no
            // event; null gives an empty list.
            _listOfItems = listOfItems?.ToList() ?? new List<TItem>();
        }

        //----------------------------------------------------------------------
        /// <summary>
        /// Adds an item to the end of the list
        /// </summary>
        /// <param name="item">Item to add to the list</param>
        public void Add(TItem item)
        {
            _listOfItems.Add(item);
            OnListChanged();
        }

        /// <summary>
        /// Removes all elements from the list
        /// </summary>
        public void Clear()
        {
            _listOfItems.Clear();
            OnListChanged();
        }

        //----------------------------------------------------------------------
        /// <summary>
        /// Inserts an element into the ObservableList&lt;T&gt; at the specified index.
        /// </summary>
        /// <param name="index">Zero-based index to position.</param>
        /// <param name="item">Item to add.</param>
        public void Insert(int index, TItem item)
        {
            _listOfItems.Insert(index, item);
            OnListChanged();
        }


        /// <summary>
        /// Raises one event for the whole range instead of one per item.
        /// </summary>
        public void InsertRange(int index, IEnumerable<TItem> items)
        {
            _listOfItems.InsertRange(index, items);
            OnListChanged();
        }


        //----------------------------------------------------------------------
        /// <summary>
        /// Removes the element at this index from the list.
        /// </summary>
        /// <param name="index">Index to remove item at</param>
        public void RemoveAt(int index)
        {
            // An index out of range is ignored silently instead of throwing, and no event is
            // raised.
            if (index >= _listOfItems.Count || index < 0)
            {
                return;
            }

            _listOfItems.RemoveAt(index);
            OnListChanged();
        }

        /// <summary>
        /// Triggers the changed event.
        /// </summary>
        public void TriggerChangedEvent()
        {
            OnListChanged();
        }

        //----------------------------------------------------------------------
        /// <summary>
        /// Replace at.
        /// </summary>
        /// <param name="index">The replace index.</param>
        /// <param name="item">The replace item.</param>
        /// <param name="noChangedEvent">If set to <c>true</c> no event is triggered.</param>
        public void ReplaceAt(int index, TItem item, bool noChangedEvent = false)
        {
            // Only indexes past the end are skipped; a negative index still reaches the indexer
            // and throws.
            if (_listOfItems.Count <= index)
            {
                return;
            }

            _listOfItems[index] = item;

            if (!noChangedEvent)
            {
                OnListChanged();
            }
        }

        //----------------------------------------------------------------------
        /// <summary>
        /// Indexer to get items within this collection using array index syntax
        /// </summary>
        /// <param name="index">Item to retrieve</param>
        /// <returns>The item at the provided index</returns>
        public TItem this[int index]
        {
            get
            {
                // Reading an index out of range yields default(TItem) instead of throwing; writing
                // through the setter still throws.
                return index >= _listOfItems.Count || index < 0 ? default(TItem) : _listOfItems[index];
            }

            set
            {
                _listOfItems[index] = value;
                OnListChanged();
            }
        }

        /// <summary>
        /// Removes the speficic item
        /// </summary>
        /// <param name="item">Item to remove to the list</param>
        public bool Remove(TItem item)
        {
            // Only the first equal item is removed, and the event is raised only if something was
            // removed.
            bool bOk = _listOfItems.Remove(item);
            if (bOk)
            {
                OnListChanged();
            }

            return bOk;
        }

        /// <summary>
        /// Checks if a specific item is already in the list
        /// </summary>
        /// <param name="item">Item to check</param>
        /// <returns>
        /// true if value is in list
        /// false if value is not found in list
        /// </returns>
        public bool Contains(TItem item)
        {
            return _listOfItems.Contains(item);
        }

        /// <summary>
        /// Copies the elements of the ICollection&lt;T&gt; to an System.Array,
        /// starting at a particular System.Array index.
        /// </summary>
        /// <param name="array">Array to copy</param>
        /// <param name="arrayIndex">Array index</param>
        public void CopyTo(TItem[] array, int arrayIndex)
        {
            _listOfItems.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Gets the count of items within this list
        /// </summary>
        public int Count
        {
            get
            {
                return _listOfItems.Count;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this list is read-only. Always returns false.
        /// </summary>
        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Returns the zero-based index of the first occurrence of a value in the List&lt;T&gt;
        /// or in a portion of it.
        /// </summary>
        /// <param name="item">Item to find the index for</param>
        /// <returns>Index of element</returns>
        public int IndexOf(TItem item)
        {
            return _listOfItems.IndexOf(item);
        }

        /// <summary>
        /// Returns an enumerator that iterates through a list.
        /// </summary>
        /// <returns>List enummerator</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Gets the list enummerator.
        /// </summary>
        /// <returns></returns>
        public IEnumerator<TItem> GetEnumerator()
        {
            // List<T>.Enumerator boxes to IEnumerator<TItem>, so the cast always succeeds.
            return _listOfItems.GetEnumerator() as IEnumerator<TItem>;
        }

        public void AddRange(IEnumerable<TItem> items)
        {
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }

            // Items are added one by one, yet the event is raised only once, after the loop.
            foreach (var item in items)
            {
                _listOfItems.Add(item);
            }

            OnListChanged();
        }

        /// <summary>
        /// Passing null as the array reaches the enumerable overload and throws
        /// ArgumentNullException.
        /// </summary>
        public void AddRange(params TItem[] items)
        {
            AddRange(items as IEnumerable<TItem>);
        }

        public void RemoveRange(IEnumerable<TItem> items)
        {
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }

            // Only the first equal occurrence is removed per item, and the event is raised even if
            // nothing was removed.
            foreach (var item in items)
            {
                _listOfItems.Remove(item);
            }

            OnListChanged();
        }

        public void ReplaceAll(IEnumerable<TItem> items)
        {
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }

            // Clear and refill raise a single event, unlike Clear followed by AddRange.
            _listOfItems.Clear();
            _listOfItems.AddRange(items);

            OnListChanged();
        }

        /// <summary>
        /// Removes the first item matching the condition and appends the new one
        /// </summary>
        /// <param name="newItem">The new item to replace</param>
        public void ReplaceWhere(TItem newItem, Func<TItem, bool> condition)
        {
            if (newItem == null)
            {
                throw new ArgumentNullException("newItem");
            }

            var index = _listOfItems.FindIndex(x => condition(x));

            // A match is found by index, so a default-valued match is still replaced.
            if (index >= 0)
            {
                var item = _listOfItems[index];
                // This removes the first item equal to the match, which may be an earlier
                // duplicate.
                _listOfItems.Remove(item);
                _listOfItems.Add(newItem);
                OnListChanged();
            }
        }


        private void OnListChanged()
        {
            ListChanged?.Invoke(this, EventArgs.Empty);
        }


    }
}
