using Tormera.Common.WPF.Behaviors;

namespace Tormera.Common.WPF.Infrastructure.BehaviorsAndActions.Actions;

/// <summary>
/// The parameter of ShowColumnSelectorCommand: a grid's columns and the Ids it shows, in order.
/// Bind <see cref="ColumnOrderArray"/> to GridViewColumns.ColumnOrder so the grid follows a new
/// choice.
/// </summary>
public class ColumnsSelectorDetails : NotifyPropertyChangedBase
{
    private int[] _columnOrderArray = new int[0];

    public GridColumnSource ColumnSource { get; set; }

    public int[] ColumnOrderArray
    {
        get => _columnOrderArray;
        set => SetField(ref _columnOrderArray, value);
    }
}
