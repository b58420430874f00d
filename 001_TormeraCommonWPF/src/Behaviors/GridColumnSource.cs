/*
 * Holds the ordered column descriptors for a grid, forwarding every list operation and change
 * subscription to an inner ObservableCollection, and carries the IContext given at construction.
 * GridSortManager enumerates it to give sortable columns their headers and to match sort-string
 * entries to columns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Tormera.Common.WPF.Behaviors
{
    public class GridColumnSource : IList<ColumnDescriptor>, INotifyCollectionChanged
    {
        private readonly ObservableCollection<ColumnDescriptor> _internalCollection = new ObservableCollection<ColumnDescriptor>();

        public GridColumnSource(IContext context)
        {
            Context = context;
        }
        
        public IEnumerator<ColumnDescriptor> GetEnumerator()
        {
            return _internalCollection.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _internalCollection.GetEnumerator();
        }

        public IContext Context { get; }

        public void Add(ColumnDescriptor item)
        {
            _internalCollection.Add(item);
        }

        /// <summary>
        /// Adds items one at a time, so subscribers get a separate Add notification per column
        /// rather than one batch; a null sequence throws on enumeration.
        /// </summary>
        public void Add(IEnumerable<ColumnDescriptor> items)
        {
            foreach (var item in items)
            {
                _internalCollection.Add(item);
            }
        }

        public void Clear()
        {
            _internalCollection.Clear();
        }

        public bool Contains(ColumnDescriptor item)
        {
            return _internalCollection.Contains(item);
        }

        public void CopyTo(ColumnDescriptor[] array, int arrayIndex)
        {
            _internalCollection.CopyTo(array, arrayIndex);
        }

        public bool Remove(ColumnDescriptor item)
        {
            return _internalCollection.Remove(item);
        }

        public int Count => _internalCollection.Count;
        /// <summary>
        /// Reports the inner collection's value, which is false for an ObservableCollection.
        /// </summary>
        public bool IsReadOnly => ((ICollection<ColumnDescriptor>)_internalCollection).IsReadOnly;
        /// <summary>
        /// Handlers attach straight to the inner collection, so the sender they receive is that
        /// collection rather than this wrapper.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged
        {
            add { _internalCollection.CollectionChanged += value; }
            remove { _internalCollection.CollectionChanged -= value; }
        }
        public int IndexOf(ColumnDescriptor item)
        {
            return _internalCollection.IndexOf(item);
        }

        public void Insert(int index, ColumnDescriptor item)
        {
            _internalCollection.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            _internalCollection.RemoveAt(index);
        }

        public ColumnDescriptor this[int index]
        {
            get => _internalCollection[index];
            // Setting an index raises a Replace notification from the inner collection.
            set => _internalCollection[index] = value;
        }
    }
}
