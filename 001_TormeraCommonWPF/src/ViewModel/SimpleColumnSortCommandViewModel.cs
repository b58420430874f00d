using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Tormera.Common.WPF.Behaviors;
using Tormera.Common.WPF.Commands;

namespace Tormera.Common.WPF.ViewModel;

/// <summary>
/// A view model for the simple column sort dialog, which allows sorting by up to three columns, each in ascending or descending order.
/// </summary>
public class SimpleColumnSortCommandViewModel : NotifyPropertyChangedBase
{
    /// <summary>
    /// Set once in the constructor and never replaced, so every options list below is always a
    /// subset of this source.
    /// </summary>
    private readonly GridColumnSource _columnSource;
    /// <summary>
    /// Each sort level starts at the None sentinel, which the Enable properties and the sort order
    /// string treat as "not chosen".
    /// </summary>
    private ColumnDescriptor _primarySort = GridColumnList.None.Value;
    private ListSortDirection _primarySortDirection = ListSortDirection.Ascending;
    private ColumnDescriptor _secondarySort = GridColumnList.None.Value;
    private ListSortDirection _secondarySortDirection = ListSortDirection.Ascending;
    private ColumnDescriptor _tertiarySort = GridColumnList.None.Value;
    private ListSortDirection _tertiarySortDirection = ListSortDirection.Ascending;
    private string _currentSortOrder;
    private GridColumnList _secondarySortOptions;
    private GridColumnList _tertiarySortOptions;
    private Commands.CommitSortChangesCommand _commitChanges;

    /// <summary>Initializes a new instance of the <see cref="SimpleColumnSortCommandViewModel"/> class.</summary>
    /// <param name="columnSource">The column source.</param>
    /// <param name="initialSortOrder">The initial sort order.</param>
    [SuppressMessage("ReSharper", "SuggestBaseTypeForParameter", Justification = "Cannot use OrderBy (probably requires IEnumerable<T>)")]
    public SimpleColumnSortCommandViewModel(GridColumnSource columnSource, string initialSortOrder)
    {
        _columnSource = columnSource ?? throw new ArgumentNullException(nameof(columnSource));

        // Must run before CurrentSortOrder is set, because parsing the first entry sets
        // PrimarySort, which builds SecondarySortOptions from the same source.
        PrimarySortOptions = new(columnSource, false);

        // A null sort order becomes empty, which matches no entries and leaves every level at
        // None.
        CurrentSortOrder = initialSortOrder ?? string.Empty;
    }

    /// <summary>Gets or sets the current sort order.</summary>
    /// <value>The current sort order.</value>
    public string CurrentSortOrder
    {
        get => _currentSortOrder;
        set
        {
            // Parsing runs only when the text really changes, so the write-back from
            // UpdateCurrentSortOrder does not re-enter this loop.
            if (SetField(ref _currentSortOrder, value))
            {
                var index = 0;

                // Accepts "Name:Direction" entries separated by commas, for example
                // "Date:Descending,Name:Ascending" sets Date first and Name second.
                foreach (var item in (value ?? string.Empty).Split([','], StringSplitOptions.RemoveEmptyEntries))
                {
                    var itemAndDirection = item.Split([':'], StringSplitOptions.RemoveEmptyEntries);

                    // Entries without exactly two parts or with an unknown direction are skipped
                    // and do not use up a level, so the next valid entry takes that level.
                    if (itemAndDirection.Length == 2 && Enum.TryParse<ListSortDirection>(itemAndDirection[1], out var direction))
                    {
                        switch (index)
                        {
                            case 0:
                                // The column name match ignores case; an unknown name falls back
                                // to None rather than failing.
                                PrimarySort = _columnSource.FirstOrDefault(p => string.Equals(p.SortPropertyName, itemAndDirection[0], StringComparison.OrdinalIgnoreCase)) ?? GridColumnList.None.Value;
                                PrimarySortDirection = direction;
                                break;

                            case 1:
                                // A second level only counts when the first names a real column;
                                // otherwise the secondary is reset.
                                if (PrimarySort != GridColumnList.None.Value)
                                {
                                    // Looks up in SecondarySortOptions instead of the full source,
                                    // so a name already used by the primary resolves to None.
                                    SecondarySort = SecondarySortOptions.Select(s => s.Value).FirstOrDefault(p => string.Equals(p.SortPropertyName, itemAndDirection[0], StringComparison.OrdinalIgnoreCase)) ?? GridColumnList.None.Value;
                                    SecondarySortDirection = direction;
                                }
                                else
                                {
                                    SecondarySort = GridColumnList.None.Value;
                                    SecondarySortDirection = ListSortDirection.Ascending;
                                }

                                break;

                            case 2:
                                // The tertiary depends on the secondary just parsed, in the same
                                // way the secondary depends on the primary.
                                if (SecondarySort != GridColumnList.None.Value)
                                {
                                    TertiarySort = TertiarySortOptions.Select(s => s.Value).FirstOrDefault(p => string.Equals(p.SortPropertyName, itemAndDirection[0], StringComparison.OrdinalIgnoreCase)) ?? GridColumnList.None.Value;
                                    TertiarySortDirection = direction;
                                }
                                else
                                {
                                    TertiarySort = GridColumnList.None.Value;
                                    TertiarySortDirection = ListSortDirection.Ascending;
                                }

                                break;
                        }

                        // Entries beyond the third still advance the index but match no case, so
                        // they are ignored.
                        index++;
                    }
                }

                // Levels the new text does not name are cleared.
                if (index < 1) PrimarySort = GridColumnList.None.Value;
                if (index < 2) SecondarySort = GridColumnList.None.Value;
                if (index < 3) TertiarySort = GridColumnList.None.Value;
            }
        }
    }

    /// <summary>Gets the options for the primary sort.</summary>
    /// <value>The primary sort options.</value>
    public GridColumnList PrimarySortOptions { get; }

    /// <summary>Gets or sets the primary sort.</summary>
    /// <value>The primary sort.</value>
    public ColumnDescriptor PrimarySort
    {
        get => _primarySort;
        set
        {
            if (SetField(ref _primarySort, value))
            {
                // Rebuilding the options drops the chosen primary; the SecondarySortOptions setter
                // then clears a secondary that is no longer offered.
                SecondarySortOptions = new(_columnSource.Where(p => p != _primarySort), true);

                UpdateCurrentSortOrder();

                // Because the Enable[x] properties are functions, we need to call the event handlers manually
                OnPropertyChanged(nameof(EnablePrimaryDirection));
                OnPropertyChanged(nameof(EnableSecondarySort));
                OnPropertyChanged(nameof(EnableSecondaryDirection));
                OnPropertyChanged(nameof(EnableTertiarySort));
                OnPropertyChanged(nameof(EnableTertiaryDirection));
            }
        }
    }

    /// <summary>
    /// Rebuilds the text from the chosen columns and writes the field directly, bypassing the
    /// setter so that the selections are not parsed again.
    /// </summary>
    private void UpdateCurrentSortOrder()
    {
        // The primary is always written, even when it is None, so the text always has at least one
        // entry.
        var sortOrder = $"{PrimarySort.SortPropertyName}:{PrimarySortDirection}";

        // As in the parser, a level counts only when the level above names a column.
        if (PrimarySort != GridColumnList.None.Value && SecondarySort != null && SecondarySort != GridColumnList.None.Value)
        {
            sortOrder += $",{SecondarySort.SortPropertyName}:{SecondarySortDirection}";

            if (TertiarySort != null && TertiarySort != GridColumnList.None.Value)
            {
                sortOrder += $",{TertiarySort.SortPropertyName}:{TertiarySortDirection}";
            }
        }

        // The comparison ignores case to avoid raising a change notice when only the casing
        // differs from the text that was parsed.
        if (!string.Equals(sortOrder, _currentSortOrder, StringComparison.OrdinalIgnoreCase))
        {
            _currentSortOrder = sortOrder;
            OnPropertyChanged(nameof(CurrentSortOrder));
        }
    }

    /// <summary>Gets or sets the direction of the primary sort.</summary>
    /// <value>The direction of the primary sort.</value>
    public ListSortDirection PrimarySortDirection
    {
        get => _primarySortDirection;
        set
        {
            if (SetField(ref _primarySortDirection, value))
            {
                UpdateCurrentSortOrder();
            }
        }
    }

    /// <summary>Gets a value indicating whether primary direction is enabled.</summary>
    /// <value><c>true</c> if [enable primary direction]; otherwise, <c>false</c>.</value>
    public bool EnablePrimaryDirection => PrimarySort != GridColumnList.None.Value;

    /// <summary>Gets or sets the secondary sort options.</summary>
    /// <value>The secondary sort options.</value>
    public GridColumnList SecondarySortOptions
    {
        get => _secondarySortOptions;
        set
        {
            if (SetField(ref _secondarySortOptions, value))
            {
                // Keeps the secondary valid: when the new options no longer contain it, it is
                // reset to None, which in turn rebuilds the tertiary options.
                if (SecondarySort != GridColumnList.None.Value
                    && SecondarySortOptions.All(s => s.Value != SecondarySort))
                {
                    SecondarySort = GridColumnList.None.Value;
                }
                else
                {
                    // The secondary stays, so the tertiary options are rebuilt here from the new
                    // options.
                    TertiarySortOptions = new(SecondarySortOptions.Select(s => s.Value).Where(p => p != _secondarySort), true);
                }
            }
        }
    }

    /// <summary>Gets a value indicating whether secondary sort is enabled.</summary>
    /// <value><c>true</c> if [enable secondary sort]; otherwise, <c>false</c>.</value>
    public bool EnableSecondarySort => PrimarySort != GridColumnList.None.Value && SecondarySortOptions.Count > 0;

    /// <summary>Gets a value indicating whether secondary direction is enabled.</summary>
    /// <value><c>true</c> if [enable secondary direction]; otherwise, <c>false</c>.</value>
    public bool EnableSecondaryDirection => EnableSecondarySort && SecondarySort != GridColumnList.None.Value;

    /// <summary>Gets or sets the secondary sort column.</summary>
    /// <value>The secondary sort column.</value>
    public ColumnDescriptor SecondarySort
    {
        get => _secondarySort;
        set
        {
            if (SetField(ref _secondarySort, value))
            {
                // Tertiary options come from the secondary options, so they already leave out the
                // primary, and here they leave out the secondary as well.
                TertiarySortOptions = new(SecondarySortOptions.Select(s => s.Value).Where(p => p != _secondarySort), true);

                UpdateCurrentSortOrder();

                // Because the Enable[x] properties are functions, we need to call the event handlers manually
                OnPropertyChanged(nameof(EnableTertiarySort));
                OnPropertyChanged(nameof(EnableSecondaryDirection));
                OnPropertyChanged(nameof(EnableTertiaryDirection));
            }
        }
    }

    /// <summary>Gets or sets the direction of the secondary sort.</summary>
    /// <value>The direction of the secondary sort.</value>
    public ListSortDirection SecondarySortDirection
    {
        get => _secondarySortDirection;
        set
        {
            if (SetField(ref _secondarySortDirection, value))
            {
                UpdateCurrentSortOrder();
            }
        }
    }

    /// <summary>Gets or sets the tertiary sort options.</summary>
    /// <value>The tertiary sort options.</value>
    public GridColumnList TertiarySortOptions
    {
        get => _tertiarySortOptions;
        set
        {
            // As for the secondary, a tertiary that is no longer offered is reset to None.
            if (SetField(ref _tertiarySortOptions, value)
                && TertiarySort != GridColumnList.None.Value
                && TertiarySortOptions.All(s => s.Value != TertiarySort))
            {
                TertiarySort = GridColumnList.None.Value;
            }
        }
    }

    /// <summary>Gets a value indicating whether tertiary sort is enabled.</summary>
    /// <value><c>true</c> if [enable tertiary sort]; otherwise, <c>false</c>.</value>
    public bool EnableTertiarySort => EnableSecondarySort && SecondarySort != GridColumnList.None.Value && TertiarySortOptions.Count > 0;

    /// <summary>Gets a value indicating whether tertiary direction is enabled.</summary>
    /// <value><c>true</c> if [enable tertiary direction]; otherwise, <c>false</c>.</value>
    public bool EnableTertiaryDirection => EnableTertiarySort && TertiarySort != GridColumnList.None.Value;

    /// <summary>Gets or sets the tertiary sort.</summary>
    /// <value>The tertiary sort.</value>
    public ColumnDescriptor TertiarySort
    {
        get => _tertiarySort;
        set
        {
            if (SetField(ref _tertiarySort, value))
            {
                UpdateCurrentSortOrder();

                // Because the Enable[x] properties are functions, we need to call the event handlers manually
                OnPropertyChanged(nameof(EnableTertiaryDirection));
            }
        }
    }

    /// <summary>Gets or sets the direction of the tertiary sort.</summary>
    /// <value>The direction of the tertiary sort.</value>
    public ListSortDirection TertiarySortDirection
    {
        get => _tertiarySortDirection;
        set
        {
            if (SetField(ref _tertiarySortDirection, value))
            {
                UpdateCurrentSortOrder();
            }
        }
    }

    /// <summary>Gets or sets the command to apply the current sort and close the dialog.</summary>
    /// <value>The command.</value>
    public CommitSortChangesCommand CommitSortChanges
    {
        get => _commitChanges;
        set => SetField(ref _commitChanges, value);
    }
}
