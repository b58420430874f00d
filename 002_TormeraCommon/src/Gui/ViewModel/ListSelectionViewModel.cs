using Tormera.Common.Registration;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;

namespace Tormera.Common.Gui.ViewModel
{
    /// <summary>
    /// A ViewModel representing a collection of selectable items where the user can either make
    /// multiple selections or a single selection from the list.
    /// </summary>
    /// <typeparam name="TItemType">The type of item represented by this ViewModel.</typeparam>
    /// <typeparam name="TSelectableItemType">
    /// Type used within the ViewModel to manage item selection.
    /// </typeparam>
    public class ListSelectionViewModel<TItemType, TSelectableItemType> : INotifyPropertyChanged 
        where TSelectableItemType : SelectableItemBase<TItemType>
    {
        /// <summary>
        /// Wraps each raw item in its selectable form. Used by the constructor, Add(TItemType) and
        /// AddRange, but not by Add(TSelectableItemType).
        /// </summary>
        private readonly Func<TItemType, TSelectableItemType> _creationFunction;

        /// <summary>
        /// Initializes a new instance of the <see cref="ListSelectionViewModel{TItemType, TSelectableItemType}"/>
        /// class that performs multi-selection on the specified list of items.
        /// </summary>
        /// <param name="creationFunction">
        /// Function that creates the type of object that wraps the original item to provide
        /// selection functionality.
        /// </param>
        /// <param name="items">
        /// The items that are being wrapped to provide selection functionality.
        /// </param>
        public ListSelectionViewModel(Func<TItemType, TSelectableItemType> creationFunction,
            IEnumerable<TItemType> items = null)
        {
            // A null sequence gives empty collections, not an exception.
            items = items ?? Array.Empty<TItemType>();
            _creationFunction = creationFunction;
            // Initial items are subscribed here through BuildItemBindingToEvents. The
            // CollectionChanged handler is only attached afterwards, so each item is subscribed
            // once.
            AvailableItems = new ObservableCollection<TSelectableItemType>(
                from item in items
                select BuildItemBindingToEvents(item));

            // Seeded from wrappers that the creation function already marked as selected, in
            // AvailableItems order.
            SelectedItems = new ObservableCollection<TItemType>(
                from selectionItem in AvailableItems
                where selectionItem.Selected
                select selectionItem.Item);

            // To support binding and switching between threads we need to enable synchronization
            // on the collections.
            WpfHelper.TriggerOnUiThread(() =>
            {
                // The lock object is this, the same one every lock (this) below uses, so WPF
                // bindings and this class share one lock when the collections change off the UI
                // thread.
                BindingOperations.EnableCollectionSynchronization(AvailableItems, this);
                BindingOperations.EnableCollectionSynchronization(SelectedItems, this);
            });

            // From here on, ProcessNewItems subscribes added wrappers, so the Add and AddRange
            // overloads do not subscribe them themselves.
            AvailableItems.CollectionChanged += PropagateSelectionChanges;
        }

        /// <summary>
        /// Allows any listeners to be made aware of changes to the underlying source collections.
        /// </summary>
        private void PropagateSelectionChanges(
            object sender, NotifyCollectionChangedEventArgs e)
        {
            // Move is ignored because it changes neither membership nor selection.
            switch (e.Action)
            {
                // Reset carries no OldItems, so handlers cannot be detached here. Clear detaches
                // them before clearing.
                case NotifyCollectionChangedAction.Reset:
                    SelectedItems.Clear();
                    break;

                case NotifyCollectionChangedAction.Add:
                    ProcessNewItems(e);
                    break;

                case NotifyCollectionChangedAction.Remove:
                    ProcessOldItems(e);
                    break;

                // The old item goes first, so its selected value leaves SelectedItems before the
                // new item's value is added.
                case NotifyCollectionChangedAction.Replace:
                    ProcessOldItems(e);
                    ProcessNewItems(e);
                    break;
            }
        }

        /// <summary>
        /// Removes old items from our collection of options.
        /// </summary>
        private void ProcessOldItems(NotifyCollectionChangedEventArgs e)
        {
            lock (this)
            {
                if (e.OldItems != null)
                {
                    // OfType skips any entry that is not a TSelectableItemType.
                    foreach (TSelectableItemType selectableItem in e.OldItems.OfType<TSelectableItemType>())
                    {
                        selectableItem.PropertyChanged -= PropagateEventsFromItem;
                        if (selectableItem.Selected)
                        {
                            SelectedItems.Remove(selectableItem.Item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Accommodates new items and updates selection lists as necessary.
        /// </summary>
        private void ProcessNewItems(NotifyCollectionChangedEventArgs e)
        {
            lock (this)
            {
                if (e.NewItems != null)
                {
                    foreach (TSelectableItemType selectableItem in e.NewItems.OfType<TSelectableItemType>())
                    {
                        selectableItem.PropertyChanged += PropagateEventsFromItem;
                        if (selectableItem.Selected)
                        {
                            SelectedItems.Add(selectableItem.Item);
                        }
                    }
                }
            }
        }

        private TSelectableItemType BuildItemBindingToEvents(TItemType item)
        {
            TSelectableItemType selectableItem = _creationFunction.Invoke(item);
            selectableItem.PropertyChanged += PropagateEventsFromItem;
            return selectableItem;
        }

        /// <summary>
        /// Only changes to Selected matter, and the property name is matched ignoring case.
        /// </summary>
        private void PropagateEventsFromItem(object sender, PropertyChangedEventArgs e)
        {
            if (sender is TSelectableItemType selectableItem && 
                string.Equals(e.PropertyName, nameof(selectableItem.Selected), StringComparison.OrdinalIgnoreCase))
            {
                // Any resizing of our collection of selections should be done within a lock.
                // Since the CollectionChanged event handlers that respond to the SelectedItems
                // collection being updated query the underlying state of this collection.
                lock (this)
                {
                    if (selectableItem.Selected)
                    {
                        SelectedItems.Add(selectableItem.Item);
                    }
                    else
                    {
                        SelectedItems.Remove(selectableItem.Item);
                    }
                }

                // Raised after the lock is released and after SelectedItems already reflects the
                // change.
                ItemSelectionChanged?.Invoke(this, selectableItem);
            }
        }

        /// <summary>
        /// All possible options for the class.
        /// </summary>
        public ObservableCollection<TSelectableItemType> AvailableItems { get; }

        /// <summary>
        /// Items selected by the user.
        /// </summary>
        public ObservableCollection<TItemType> SelectedItems { get; }

        /// <summary>
        /// Adds the specified item as a new selectable item.
        /// </summary>
        public void Add(TItemType item)
        {
            lock (this)
            {
                // ProcessNewItems locks again on the same thread while this lock is held. Monitor
                // locks are reentrant, so this does not block.
                AvailableItems.Add(_creationFunction.Invoke(item));
            }
        }

        /// <summary>
        /// Adds the specified item as a new selectable item.
        /// </summary>
        public void Add(TSelectableItemType selectableItem)
        {
            lock (this)
            {
                AvailableItems.Add(selectableItem);
            }
        }

        /// <summary>
        /// Adds the specified items as new selectable items.
        /// </summary>
        public void AddRange(IEnumerable<TItemType> items)
        {
            lock (this)
            {
                foreach (TItemType item in items)
                {
                    AvailableItems.Add(_creationFunction.Invoke(item));
                }
            }
        }

        /// <summary>
        /// Removes the matching item from that has been wrapped to check if it's been selected
        /// by the user.
        /// </summary>
        public void Remove(TItemType item)
        {
            lock (this)
            {
                // Only the first wrapper whose Item equals the argument is removed. Static Equals
                // allows a null item.
                TSelectableItemType selectableItem =
                    AvailableItems.FirstOrDefault(p => Equals(p.Item, item));
                if (selectableItem != null)
                {
                    AvailableItems.Remove(selectableItem);
                }
            }
        }

        /// <summary>
        /// Reset the collections to zero items.
        /// </summary>
        public void Clear()
        {
            lock (this)
            {
                // Handlers must be detached before the clear, because the Reset event gives no way
                // to reach the removed wrappers.
                foreach (TSelectableItemType item in AvailableItems)
                {
                    item.PropertyChanged -= PropagateEventsFromItem;
                }
                AvailableItems.Clear();
            }
        }

        /// <summary>
        /// Returns whether or not the specified item exists within the collection.
        /// </summary>
        public bool Contains(TItemType item)
        {
            // The item must be non-null, since it is the receiver of Equals.
            return AvailableItems.Any(p => item.Equals(p.Item));
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raised with the wrapper itself, once per actual change of Selected.
        /// </summary>
        public event EventHandler<ISelectableItem> ItemSelectionChanged;
    }
}
