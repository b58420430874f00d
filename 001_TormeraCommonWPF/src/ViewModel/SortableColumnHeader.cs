
namespace Tormera.Common.WPF.ViewModel;

/// <summary>
/// Contains the information for one header in the column list view.
/// </summary>
public class SortableColumnHeader : NotifyPropertyChangedBase
{
    /// <summary>
    /// The header only holds display state; the code shown does not keep the order and direction
    /// consistent with each other.
    /// </summary>
    private ColumnSortDirection _sortDirection;
    private int _sortOrder;

    /// <summary>
    /// Gets or sets the caption shown for the column.
    /// </summary>
    public string Caption { get; set; }

    /// <summary>
    /// Gets or sets the position of the column in the sort order.
    /// </summary>
    public int SortOrder
    {
        get => _sortOrder;
        set => SetField(ref _sortOrder, value);
    }

    /// <summary>
    /// Gets or sets the column sort state.
    /// </summary>
    public ColumnSortDirection SortDirection
    {
        get => _sortDirection;
        set => SetField(ref _sortDirection, value);
    }

    /// <summary>
    /// Returns the column name.
    /// </summary>
    public override string ToString()
    {
        // Returns the caption, which may be null when none was set.
        return Caption;
    }
}
