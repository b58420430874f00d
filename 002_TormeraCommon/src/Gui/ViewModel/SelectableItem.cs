namespace Tormera.Common.Gui.ViewModel
{
    /// <summary>
    /// Standard wrapper around some generic type that indicates whether that item has been marked
    /// as selected.
    /// </summary>
    public class SelectableItem<TItem> : SelectableItemBase<TItem>
    {
        public SelectableItem(TItem item, bool selected = false) : base(item, selected)
        {
        }
    }

    /// <summary>
    /// Base for all types of wrappers around some generic type that indicates whether that item has been marked
    /// as selected.
    /// </summary>
    public abstract class SelectableItemBase<TItem> : NotifyPropertyChangedBase, ISelectableItem<TItem>, ISelectableItem
    {
        private bool _selected;

        protected SelectableItemBase(TItem item, bool selected = false)
        {
            Item = item;
            // Set without notification, so ListSelectionViewModel reads the initial state when it
            // seeds SelectedItems.
            _selected = selected;
        }

        public TItem Item { get; }
        /// <summary>
        /// Gives non-generic consumers, such as ItemSelectionChanged handlers, the item as object.
        /// </summary>
        object ISelectableItem.Item => Item;

        public bool Selected
        {
            get => _selected;
            set
            {
                // The hook runs only when the value actually changes.
                if (SetField(ref _selected, value))
                {
                    OnSelectionChanged();
                }
            }
        }

        protected virtual void OnSelectionChanged()
        {
        }
    }
}
