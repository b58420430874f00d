/*
 * Tests connect the simple column-sort dialog model to the grid sort manager through sort strings
 * of "Column:Direction" pairs. They check the levels and enable flags that a pick in the dialog
 * produces, the column selector's ticks, and the mapping from log4net levels to Microsoft logging
 * levels. Columns builds four descriptors, ids 1 to 4 with display members A to D, anew for each
 * test. The only value passed between dialog and manager is the sort string: CurrentSortOrder is
 * read from the dialog and written as ItemSortOrder on the manager.
 */
using System.Linq;
using System.Reflection;
using log4net.Core;
using Microsoft.Extensions.Logging;
using Tormera.Common.WPF.Behaviors;
using Tormera.Common.WPF.Infrastructure.BehaviorsAndActions.Actions;
using Tormera.Common.WPF.ViewModel;
using Xunit;

namespace Tormera.Common.Tests
{
    public class Wpf001Tests
    {
        private static GridColumnSource Columns()
        {
            // Each call gives a new source over its own memory context, so header state set in one
            // test never reaches another.
            return new GridColumnSource(new SimpleMemoryContext())
            {
                new ColumnDescriptor { Id = 1, LocalizedColumnName = "Col A", DisplayMember = "A" },
                new ColumnDescriptor { Id = 2, LocalizedColumnName = "Col B", DisplayMember = "B" },
                new ColumnDescriptor { Id = 3, LocalizedColumnName = "Col C", DisplayMember = "C" },
                new ColumnDescriptor { Id = 4, LocalizedColumnName = "Col D", DisplayMember = "D" },
            };
        }

        [Fact]
        public void SortString_PassesThroughSimpleDialogIntoGridSortManager()
        {
            var columns = Columns();
            var gridSortManager = new GridSortManager(columns);
            // Lower-case "a" still names column A, as the canonical string read back below shows.
            var dialog = new SimpleColumnSortCommandViewModel(columns, "a:Ascending,B:Descending,C:Ascending");

            // Only the second level changes, from Descending to Ascending.
            dialog.SecondarySortDirection = System.ComponentModel.ListSortDirection.Ascending;
            gridSortManager.ItemSortOrder = dialog.CurrentSortOrder;

            Assert.Equal("A:Ascending,B:Ascending,C:Ascending", gridSortManager.ItemSortOrder);
            // columns[2] is C, third in the order. Its SortOrder of 2 shows that positions count
            // from zero.
            var header = (SortableColumnHeader)columns[2].Header;
            Assert.Equal(ColumnSortDirection.Ascending, header.SortDirection);
            Assert.Equal(2, header.SortOrder);

            // A column dropped from the new order loses its arrow and position.
            gridSortManager.ItemSortOrder = "B:Descending";
            // C is absent from the new string, so it gets no arrow (None) and no position (-1).
            Assert.Equal(ColumnSortDirection.None, header.SortDirection);
            Assert.Equal(-1, header.SortOrder);
        }

        [Fact]
        public void SortString_NewTextClearsTheLevelsItDoesNotName()
        {
            var dialog = new SimpleColumnSortCommandViewModel(Columns(), "A:Ascending,B:Ascending,C:Descending");

            // Text that names only D replaces the whole order, so the secondary and tertiary
            // levels drop to the shared None entry.
            dialog.CurrentSortOrder = "D:Descending";

            Assert.Equal("D:Descending", dialog.CurrentSortOrder);
            Assert.Same(GridColumnList.None.Value, dialog.SecondarySort);
            Assert.Same(GridColumnList.None.Value, dialog.TertiarySort);
        }

        [Fact]
        public void SortString_NamesOnlyTheLevelsTheDialogOffers()
        {
            var columns = Columns();
            string Sorted(System.Action<SimpleColumnSortCommandViewModel> change)
            {
                var dialog = new SimpleColumnSortCommandViewModel(columns, "A:Ascending,B:Ascending,C:Descending");
                change(dialog);
                // A fresh manager applies the dialog's string and reads it back, so the result is
                // the order the grid would hold.
                return new GridSortManager(columns) { ItemSortOrder = dialog.CurrentSortOrder }.ItemSortOrder;
            }

            // Clearing the primary level empties the whole string, even though the secondary and
            // tertiary still name B and C.
            Assert.Equal("", Sorted(d => d.PrimarySort = GridColumnList.None.Value));
            // Clearing the secondary level drops the tertiary too, leaving only A.
            Assert.Equal("A:Ascending", Sorted(d => d.SecondarySort = GridColumnList.None.Value));
            // With C picked as primary, C is not listed twice: the result has two levels, and C
            // now reads Ascending instead of its earlier Descending.
            Assert.Equal("C:Ascending,B:Ascending", Sorted(d => d.PrimarySort = columns[2]));
            Assert.Equal("A:Ascending,C:Ascending", Sorted(d => d.SecondarySort = columns[2]));
            // Picking B as primary removes B from the secondary slot, and the tertiary goes with
            // it, leaving only B.
            Assert.Equal("B:Ascending", Sorted(d => d.PrimarySort = columns[1]));
        }

        [Fact]
        public void SortDialog_ReportsTheEnableFlagsAPickChanges()
        {
            var columns = Columns();
            string[] Changed(string sortOrder, System.Action<SimpleColumnSortCommandViewModel> change)
            {
                var dialog = new SimpleColumnSortCommandViewModel(columns, sortOrder);
                var changed = new System.Collections.Generic.List<string>();
                // Records every property name raised while the change runs.
                dialog.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
                change(dialog);
                return changed.ToArray();
            }

            Assert.Contains("EnableSecondarySort", Changed("", d => d.PrimarySort = columns[0]));
            // Except returns nothing only if all four enable flags were raised when the primary
            // level was cleared.
            Assert.Empty(new[] { "EnableSecondarySort", "EnableSecondaryDirection", "EnableTertiarySort", "EnableTertiaryDirection" }
                .Except(Changed("A:Ascending,B:Ascending,C:Descending", d => d.PrimarySort = GridColumnList.None.Value)));
            // Clearing the secondary level must at least raise EnableTertiaryDirection.
            Assert.Contains("EnableTertiaryDirection", Changed("A:Ascending,B:Ascending,C:Descending", d => d.SecondarySort = GridColumnList.None.Value));
        }

        [Fact]
        public void ColumnList_SelectorChecksTheColumnsInTheGridOrder()
        {
            // ColumnOrderArray holds ids 3 and 1. The visible names come back as Col A then Col C,
            // in column-source order, and all four columns stay listed.
            var details = new ColumnsSelectorDetails { ColumnSource = Columns(), ColumnOrderArray = new[] { 3, 1 } };
            var selector = new ColumnsSelectorViewModel();

            selector.SetColumnsVisibility(details);

            Assert.Equal(new[] { "Col A", "Col C" }, selector.ListGridColumns.Where(c => c.IsVisible).Select(c => c.Name));
            Assert.Equal(4, selector.ListGridColumns.Count);
        }

        [Fact]
        public void StatusSeverity_LegacyLevelsMapToLogLevels()
        {
            // AddMessage hands the message to the WPF dispatcher helper, which does not load here;
            // the level mapping it applies is called directly.
            var map = typeof(StatusMessageCollection).GetMethod("LevelFromLog4Net", BindingFlags.NonPublic | BindingFlags.Static);
            // Invokes the private static method through reflection with a log4net Level and casts
            // the result to LogLevel.
            LogLevel Map(Level level) => (LogLevel)map.Invoke(null, new object[] { level });

            Assert.Equal(LogLevel.Critical, Map(Level.Fatal));
            Assert.Equal(LogLevel.Error, Map(Level.Error));
            Assert.Equal(LogLevel.Warning, Map(Level.Warn));
            Assert.Equal(LogLevel.Debug, Map(Level.Debug));
            Assert.Equal(LogLevel.Information, Map(Level.Info));
            // ToString writes the severity, then the text, inside braces.
            Assert.Equal("{Warning, Disk low}", new StatusMessage("Disk low", Map(Level.Warn)).ToString());
        }
    }
}
