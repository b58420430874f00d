namespace Tormera.Common.WPF.ViewModel;

/// <summary>
/// The sort state a column header shows. None must stay 0: a header that was never sorted
/// starts at the default value.
/// </summary>
public enum ColumnSortDirection
{
    None = 0,
    Ascending,
    Descending
}
