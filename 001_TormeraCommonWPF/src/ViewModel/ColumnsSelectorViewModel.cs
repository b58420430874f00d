using System;
using System.Collections.ObjectModel;
using System.Linq;
using Tormera.Common.WPF.Infrastructure.BehaviorsAndActions.Actions;

namespace Tormera.Common.WPF.ViewModel;

/// <summary>
/// View model of the column selector dialog: one check entry per column of the grid.
/// </summary>
public class ColumnsSelectorViewModel : NotifyPropertyChangedBase
{
    /// <summary>Gets the columns, in source order, each with its visibility.</summary>
    public ObservableCollection<ColumnVisibilityItem> ListGridColumns { get; } = new();

    /// <summary>Gets or sets whether the choice was accepted.</summary>
    public bool ApplyChanges { get; set; }

    /// <summary>Gets or sets what closes the dialog once the choice was accepted.</summary>
    public Action CloseAction { get; set; }

    /// <summary>
    /// Lists every column of the source; a column is checked when its Id is in the current order.
    /// </summary>
    public void SetColumnsVisibility(ColumnsSelectorDetails details)
    {
        ListGridColumns.Clear();
        foreach (var column in details.ColumnSource)
        {
            ListGridColumns.Add(new ColumnVisibilityItem(column.LocalizedColumnName, details.ColumnOrderArray.Contains(column.Id)));
        }
    }
}

/// <summary>
/// One column in the column selector: its localized name and whether it is shown.
/// </summary>
public class ColumnVisibilityItem : NotifyPropertyChangedBase
{
    private bool _isVisible;

    public ColumnVisibilityItem(string name, bool isVisible)
    {
        Name = name;
        _isVisible = isVisible;
    }

    public string Name { get; }

    public bool IsVisible
    {
        get => _isVisible;
        set => SetField(ref _isVisible, value);
    }
}
