using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Tormera.Common.Gui.ViewModel;
using Tormera.Common.WPF.Behaviors;
using Tormera.Common.WPF.Commands;

namespace Tormera.Common.WPF.ViewModel;

/// <summary>
/// View model of the multi-column sort dialog: the committed clauses (<see cref="ProposedNewSort"/>)
/// plus the clause being edited (<see cref="EditableSortColumn"/>), which is the last sort key.
/// </summary>
public class EditGridSortViewModel : NotifyPropertyChangedBase
{
    private ColumnSortViewModel _editableSortColumn;
    private CommitSortChangesCommand _commitSortChanges;

    public EditGridSortViewModel(GridSortManager gridSortManager)
    {
        GridSortManager = gridSortManager;
        AddNewSortClause = new AddNewSortClauseCommand();
        RemoveColumnSort = new RemoveColumnSortCommand(this);
        SortDirections = OptionSet.BuildFromEnumeration<ListSortDirection, ListSortDirection>(Properties.Resources.ResourceManager);

        // Copies of the current sort, so cancelling the dialog leaves the grid's sort untouched.
        // The last current clause is the one being edited.
        foreach (var sort in gridSortManager.CurrentSortDetails)
        {
            ProposedNewSort.Add(new ColumnSortViewModel(sort.Column, sort.Direction));
        }

        if (ProposedNewSort.Count > 0)
        {
            _editableSortColumn = ProposedNewSort[ProposedNewSort.Count - 1];
            ProposedNewSort.RemoveAt(ProposedNewSort.Count - 1);
        }

        AvailableSortOptions = new OptionSet<ColumnDescriptor>(Enumerable.Empty<ColumnDescriptor>(), c => new ListOption<ColumnDescriptor>(c, c.LocalizedColumnName));
        UpdateAvailableSortOptions();
    }

    public GridSortManager GridSortManager { get; }

    /// <summary>Gets the committed clauses, primary first.</summary>
    public ObservableCollection<ColumnSortViewModel> ProposedNewSort { get; } = new();

    /// <summary>Gets or sets the clause being edited; null when there is none.</summary>
    public ColumnSortViewModel EditableSortColumn
    {
        get => _editableSortColumn;
        set => SetField(ref _editableSortColumn, value);
    }

    /// <summary>Gets the sortable columns that no committed clause uses yet.</summary>
    public OptionSet<ColumnDescriptor> AvailableSortOptions { get; }

    /// <summary>Gets the localized sort directions.</summary>
    public OptionSet<ListSortDirection> SortDirections { get; }

    public Common.Commands.WpfUiCommandBase<EditGridSortViewModel> AddNewSortClause { get; }

    public RemoveColumnSortCommand RemoveColumnSort { get; }

    public CommitSortChangesCommand CommitSortChanges
    {
        get => _commitSortChanges;
        set => SetField(ref _commitSortChanges, value);
    }

    /// <summary>
    /// Rebuilds the columns offered to the editable clause: every sortable column of the grid
    /// that is not already in a committed clause, in grid order.
    /// </summary>
    public void UpdateAvailableSortOptions()
    {
        var used = ProposedNewSort.Select(s => s.Column).ToList();
        AvailableSortOptions.ItemsSource = AvailableSortOptions.BuildOptionListFrom(
            GridSortManager.ColumnSource.Where(c => !string.IsNullOrEmpty(c.SortPropertyName) && !used.Contains(c)));
    }
}
