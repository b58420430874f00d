/*
 * Tracks the ordered sort keys applied to a grid's columns and exposes them as a comma-separated
 * Property:Direction string. The constructor gives each sortable column a SortableColumnHeader;
 * AddSortBy and ClearCurrentSort keep each header's arrow and position in step with the key list,
 * and the ItemSortOrder setter rebuilds the list from a string through both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Tormera.Common.WPF.ViewModel;

namespace Tormera.Common.WPF.Behaviors
{
    public class GridSortManager : NotifyPropertyChangedBase
    {
        internal readonly List<ColumnSortViewModel> CurrentSortDetails = new List<ColumnSortViewModel>();

        public GridSortManager(GridColumnSource columnSource)
        {
            ColumnSource = columnSource;

            // Reading SortPropertyName throws when none of DisplayMember, CellTemplateKey or
            // SortPropertyName is set; columns added to the source later get no sortable header.
            foreach (var sortable in columnSource.Where(p => !string.IsNullOrEmpty(p.SortPropertyName)))
            {
                sortable.Header = new SortableColumnHeader {Caption = sortable.LocalizedColumnName};
            }
        }

        public GridColumnSource ColumnSource { get; }

        public string ItemSortOrder
        {
            get
            {
                // For keys Name ascending then Date descending this yields
                // Name:Ascending,Date:Descending; with no keys it is empty.
                return string.Join(",", CurrentSortDetails.Select(s => $"{s.Column.SortPropertyName}:{s.Direction}"));
            }
            set
            {
                var oldValue = ItemSortOrder;
                // Resets the headers too, so columns dropped from the new order lose their arrow
                // and position.
                ClearCurrentSort();
                // Null and empty values just clear the sort.
                var itemsAndDirs = (value ?? string.Empty).Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries);
                foreach (var itemAndDirection in itemsAndDirs)
                {
                    // Entries without exactly two parts, whose direction does not parse, or whose
                    // property matches no column (compared ignoring case) are skipped.
                    var sortDetails = itemAndDirection.Split(new[] {':'}, StringSplitOptions.RemoveEmptyEntries);
                    //[0] -> Property Name
                    //[1] -> Sort Direction
                    if (sortDetails.Length == 2
                        && Enum.TryParse(sortDetails[1], out ListSortDirection direction)
                       )
                    {
                        // Get the column we are sorting by -> match by path...
                        var sortableColumn = ColumnSource?.FirstOrDefault(p => string.Equals(p.SortPropertyName, sortDetails[0], StringComparison.OrdinalIgnoreCase));
                        if (sortableColumn != null)
                        {
                            AddSortBy(sortableColumn, direction);
                        }
                    }
                }
                // Raised only when the rebuilt string differs ignoring case, so a value naming
                // only unknown columns on an already empty sort raises nothing.
                if (!string.Equals(oldValue, ItemSortOrder, StringComparison.OrdinalIgnoreCase))
                {
                    OnPropertyChanged(nameof(ItemSortOrder));
                }
            }
        }
        
        public void ClearCurrentSort()
        {
            foreach (var sortColumn in CurrentSortDetails)
            {
                
                if(sortColumn.Column.Header is SortableColumnHeader columnHeader)
                {
                    columnHeader.SortDirection = ColumnSortDirection.None;
                    columnHeader.SortOrder = -1;
                }
            }

            CurrentSortDetails.Clear();
        }

        public void AddSortBy(ColumnDescriptor columnDescriptor, ListSortDirection direction)
        {
            CurrentSortDetails.Add(new ColumnSortViewModel(columnDescriptor, direction));
            if (columnDescriptor.Header is SortableColumnHeader sortableHeader)
            {
                sortableHeader.SortDirection = direction == ListSortDirection.Ascending ? ColumnSortDirection.Ascending : ColumnSortDirection.Descending;
                // Zero-based position of this key: the first key added gets 0, the second 1.
                sortableHeader.SortOrder = CurrentSortDetails.Count - 1;
            }
        }
        


        /// <summary>
        /// AddSortBy and ClearCurrentSort raise no change notification themselves; this raises both
        /// property names.
        /// </summary>
        internal void NotifySortOrderChanges()
        {
            OnPropertyChanged(nameof(CurrentSortDetails));
            OnPropertyChanged(nameof(ItemSortOrder));
        }
    }
}
