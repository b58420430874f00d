/*
 * Backs a combo box whose entries can be checked. It keeps a private ObservableCollection, exposes
 * it read-only, and subscribes to PropertyChanged on each item that implements
 * INotifyPropertyChanged. Whenever an item's Selected changes or the collection changes, the
 * summary text is rebuilt through a replaceable delegate and a tri-state "all selected" flag is
 * recomputed. Setting AllItemsState writes Selected on every item, and each change then comes back
 * through UpdateSelection. The default text joins the selected items, looked up as resource keys.
 * CountSelectedItems is a second formatter that can be assigned to UpdateSelectedItemText.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Tormera.Common.Properties;

namespace Tormera.Common.Gui.ViewModel
{
    public class CheckedComboBoxViewModel : NotifyPropertyChangedBase, ICheckedComboBoxViewModel
    {
        private string _selectedItemsText;
        private bool? _allItemsSelected;
        private readonly ObservableCollection<ISelectableItem> _items;
        /// <summary>
        /// The default formatter. It is static and receives the view model, so any method with this
        /// signature can take its place.
        /// </summary>
        private Action<ICheckedComboBoxViewModel> _updateSelectedItemText = ConcatenateSelectedItems;
        private string _allItemsText = Resources.AllItems;
        
        public CheckedComboBoxViewModel(IEnumerable<ISelectableItem> selectableItems)
        {
            // Copies the incoming sequence, so later changes to the source sequence are not seen
            // here.
            _items = new ObservableCollection<ISelectableItem>(selectableItems);
            // Only items that implement INotifyPropertyChanged get the handler. A Selected change
            // on any other item is noticed only at the next collection change.
            foreach (var notifyPropertyChanged in _items.OfType<INotifyPropertyChanged>())
            {
                notifyPropertyChanged.PropertyChanged += UpdateSelection;
            }

            // Subscribed after the initial items are in place, so building the collection raises
            // no Add events for them.
            _items.CollectionChanged += CollectionChanged;
            // A wrapper over _items and not a copy, so Add, Remove and Clear show through Items.
            Items = new ReadOnlyObservableCollection<ISelectableItem>(_items);
            // Invokes the current formatter through the property getter, so the text and the
            // tri-state flag are valid right after construction.
            UpdateSelectedItemText(this);
            UpdateAllItemState();
        }

        private void CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    // Add events always carry NewItems, which allows the null-forgiving operator.
                    // New items are hooked so their Selected changes are tracked.
                    foreach (var notifyPropertyChanged in e.NewItems!.OfType<INotifyPropertyChanged>())
                    {
                        notifyPropertyChanged.PropertyChanged += UpdateSelection;
                    }
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                    // Removed items are unhooked so their later changes no longer update this view
                    // model.
                    foreach (var notifyPropertyChanged in e.OldItems!.OfType<INotifyPropertyChanged>())
                    {
                        notifyPropertyChanged.PropertyChanged -= UpdateSelection;
                    }
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Replace:
                    foreach (var notifyPropertyChanged in e.OldItems!.OfType<INotifyPropertyChanged>())
                    {
                        notifyPropertyChanged.PropertyChanged -= UpdateSelection;
                    }
                    foreach (var notifyPropertyChanged in e.NewItems!.OfType<INotifyPropertyChanged>())
                    {
                        notifyPropertyChanged.PropertyChanged += UpdateSelection;
                    }
                    break;
                // No handlers change, but the text and state are still rebuilt below, because the
                // joined text follows item order.
                case System.Collections.Specialized.NotifyCollectionChangedAction.Move:
                    break;
                // Reset, as raised by Clear, gives no old items, so Clear removes the handlers
                // on the cleared items itself.
                case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
                    break;
                default:
                    // Any other action value throws, because the switch covers all five known
                    // collection actions.
                    throw new ArgumentOutOfRangeException();
            }
            // Every handled action, Move and Reset included, ends by rebuilding the text and the
            // all-items state.
            _updateSelectedItemText?.Invoke(this);
            UpdateAllItemState();
        }

        private void UpdateSelection(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only Selected changes matter. Other property changes on an item are ignored, and the
            // name is compared ordinally.
            if (string.Equals(e.PropertyName, nameof(ISelectableItem.Selected), StringComparison.Ordinal))
            {
                // SelectedItems is a query evaluated on demand, so bindings must be told to
                // enumerate it again.
                OnPropertyChanged(nameof(SelectedItems));
                _updateSelectedItemText?.Invoke(this);
                UpdateAllItemState();
            }
        }

        /// <summary>
        /// Takes all the entries in the check combo box and sets a state for if all the entries are checked.
        /// </summary>
        private void UpdateAllItemState()
        {
            // Examples: 3 of 3 checked gives true, 0 of 3 gives false, and 1 of 3 gives null. An
            // empty list leaves both counts at 0 and falls to null.
            int checkCount = 0;
            int uncheckedCount = 0;
            foreach(var item in Items)
            {
                if(item.Selected)
                {
                    checkCount++;
                }
                else
                {
                    uncheckedCount++;
                }
            }
            if(checkCount == 0 && uncheckedCount > 0)
            {
                _allItemsSelected = false;
            }
            else if(checkCount > 0 && uncheckedCount == 0)
            {
                _allItemsSelected = true;
            }
            else
            {
                _allItemsSelected = null;
            }
            // Raised on every call, even when the state did not change.
            OnPropertyChanged(nameof(AllItemsState));
        }

        public ReadOnlyObservableCollection<ISelectableItem> Items { get; }

        public string SelectedItemsText
        {
            get => _selectedItemsText;
            set => SetField(ref _selectedItemsText, value);
        }

        /// <summary>
        /// Re-filtered on each enumeration, so it always reflects the current Selected values.
        /// </summary>
        public IEnumerable<ISelectableItem> SelectedItems => Items.Where(p => p.Selected);

        public Action<ICheckedComboBoxViewModel> UpdateSelectedItemText
        {
            get => _updateSelectedItemText;
            set
            {
                if (SetField(ref _updateSelectedItemText, value))
                {
                    // A new formatter is applied at once, so SelectedItemsText switches format
                    // without waiting for a selection change.
                    _updateSelectedItemText(this);
                }
            }
        }

        public string AllItemsText
        {
            get => _allItemsText;
            set => SetField(ref _allItemsText, value);
        }

        public bool? AllItemsState
        {
            get => _allItemsSelected;
            set
            {
                // Null becomes false, so setting the indeterminate state clears every item.
                // _allItemsSelected is not set here. It is updated through each item's
                // notification, which means one text rebuild for every item changed.
                bool newState = value ?? default;
                foreach (var item in Items)
                {
                    item.Selected = newState; 
                }
            }
        }

        private static void ConcatenateSelectedItems(ICheckedComboBoxViewModel vm)
        {
            if (vm == null) return;
            // Joins with a bare comma. An item whose text is null or empty gives an empty entry.
            // Otherwise the text is tried as a resource key in the current culture, with the raw
            // text as fallback. For example, "Red" and "Blue" with no such keys give "Red,Blue".
            vm.SelectedItemsText = String.Join(",",
                from selectedItem in vm.SelectedItems
                let itemText = selectedItem.Item?.ToString()
                select string.IsNullOrEmpty(itemText) ? string.Empty : Resources.ResourceManager.GetString(itemText, CultureInfo.CurrentCulture) ?? itemText);
        }

        public static void CountSelectedItems(ICheckedComboBoxViewModel vm)
        {
            if (vm == null) return;
            // Passes the selected count and then the total count as the format arguments, for
            // example 2 and 5 when two of five items are checked.
            vm.SelectedItemsText = string.Format(CultureInfo.CurrentCulture, Resources.SelectedItemCountFormat,
                vm.SelectedItems.Count(), vm.Items.Count);
        }
        /// <summary>
        /// Adds an ISelectableItem to the bound ObservableCollection.
        /// </summary>
        protected void Add(ISelectableItem newItem)
        {
            // Goes through CollectionChanged, which hooks the item and refreshes the text and
            // state.
            _items.Add(newItem);
        }

        /// <summary>
        /// Removes an ISelectableItem from the bound ObservableCollection
        /// </summary>
        protected void Remove(ISelectableItem item)
        {
            // CollectionChanged unhooks the removed item and refreshes the text and state.
            _items.Remove(item);
        }

        /// <summary>
        /// Removes all ISelectableItems from the bound ObservableCollection
        /// </summary>
        public void Clear()
        {
            // After the handlers are removed and the list is cleared, the Reset event rebuilds the
            // text and state from an empty list, so AllItemsState becomes null.
            foreach (var notifyPropertyChanged in _items.OfType<INotifyPropertyChanged>())
            {
                notifyPropertyChanged.PropertyChanged -= UpdateSelection;
            }
            _items.Clear();
        }
    }
}
