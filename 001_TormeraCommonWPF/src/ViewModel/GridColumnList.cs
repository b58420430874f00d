using System.Collections.Generic;
using System.Collections.ObjectModel;
using Tormera.Common.Gui.ViewModel;
using Tormera.Common.WPF.Behaviors;

namespace Tormera.Common.WPF.ViewModel;

/// <summary>
/// The sortable columns offered for one sort level, each as a <see cref="ListOption{T}"/> whose
/// Text is the localized column name.
/// </summary>
public class GridColumnList : ObservableCollection<ListOption<ColumnDescriptor>>
{
    /// <summary>
    /// The "no column" entry. Its column sorts by no property (SortPropertyName is null), so it
    /// adds no named key to a sort order text.
    /// </summary>
    public static readonly ListOption<ColumnDescriptor> None =
        new(new ColumnDescriptor { Id = -1, LocalizedColumnName = "(None)", CellTemplateKey = "None" }, "(None)");

    /// <param name="columns">The columns to offer; those without a sort property are left out.</param>
    /// <param name="includeNone">Whether <see cref="None"/> is offered first.</param>
    public GridColumnList(IEnumerable<ColumnDescriptor> columns, bool includeNone)
    {
        if (includeNone) Add(None);

        foreach (var column in columns)
        {
            if (column != None.Value && !string.IsNullOrEmpty(column.SortPropertyName))
            {
                Add(new ListOption<ColumnDescriptor>(column, column.LocalizedColumnName));
            }
        }
    }
}
