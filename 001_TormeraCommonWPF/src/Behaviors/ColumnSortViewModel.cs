/*
 * Pairs one grid column with a sort direction; GridSortManager keeps one per sort key and reads
 * SortPropertyName and Direction from it to build its sort string.
 */
using System.ComponentModel;

namespace Tormera.Common.WPF.Behaviors
{
    public class ColumnSortViewModel : NotifyPropertyChangedBase
    {
        private ColumnDescriptor column;
        private ListSortDirection direction;

        public ColumnSortViewModel(ColumnDescriptor columnToSort, ListSortDirection initialDirection = ListSortDirection.Ascending)
        {
            Column = columnToSort;
            // Assigned to the field, not through SetField.
            direction = initialDirection;
        }

        public ColumnDescriptor Column
        {
            get => column;
            set => SetField(ref column, value);
        }
        public ListSortDirection Direction
        {
            get => direction;
            set => SetField(ref direction, value);
        }

    }
}
