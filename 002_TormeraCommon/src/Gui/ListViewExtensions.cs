using System.Collections;
using System.Windows.Forms;
using Tormera.Common.Gui.Properties;

namespace Tormera.Common.Gui
{
    /// <summary>
    /// Extension methods that give a WinForms ListView a view-mode switcher and click-to-sort
    /// columns.
    /// </summary>
    public static class ListViewExtensions
    {
        /// <summary>
        /// Add view buttons to a toolstrip, so that views can be changed on the fly.
        /// </summary>
        /// <param name="listView">The listview to be changed</param>
        /// <param name="toolStrip">The toolstrip that should be attached.</param>
        public static void AddViewButtons(this ListView listView, ToolStrip toolStrip)
        {
            const ToolStripItemAlignment alignment = ToolStripItemAlignment.Right;
            // The drop-down is right-aligned on the strip. Each menu handler captures listView, so
            // the strip keeps a reference to the list view.
            var drpViews = new ToolStripDropDownButton(Resources.ListView_View)
                           {Alignment = alignment};
            var views = new ToolStripDropDown();
            views.Items.Add(Resources.ListView_List, null, (_, args) => listView.View = System.Windows.Forms.View.List);
            views.Items.Add(Resources.ListView_Details, null, (_, args) => listView.View = System.Windows.Forms.View.Details);
            views.Items.Add(Resources.ListView_LargeIcon, null, (_, args) => listView.View = System.Windows.Forms.View.LargeIcon);
            views.Items.Add(Resources.ListView_SmallIcon, null, (_, args) => listView.View = System.Windows.Forms.View.SmallIcon);
            views.Items.Add(Resources.ListView_Tile, null, (_, args) => listView.View = System.Windows.Forms.View.Tile);

            drpViews.DropDown = views;
            toolStrip.Items.Add(drpViews);
        }

        /// <summary>
        /// Activate standard column sorting mechanism. To be used after having created all columns.
        /// </summary>
        /// <param name="listView">The listview to adorn</param>
        public static void UseStandardColumnSorting(this ListView listView)
        {
            // A fresh comparer has Column 0 and Sorting None. The first click on column 0
            // therefore sorts descending, while a first click on any other column sorts ascending.
            listView.ListViewItemSorter = new ListViewItemComparer();
            listView.ColumnClick +=
                (s, e) =>
                    {
                        // Get the new sorting column.
                        var oldSorter = listView.ListViewItemSorter as ListViewItemComparer;
                        // If ListViewItemSorter was replaced by a different comparer, a click
                        // still re-sorts with it but changes no settings.
                        if (oldSorter != null)
                            if (oldSorter.Column == e.Column)
                            {
                                // Reverse the current sort direction for this column.
                                oldSorter.Sorting = (oldSorter.Sorting == SortOrder.Descending)
                                    ? SortOrder.Ascending
                                    : SortOrder.Descending;
                            }
                            else
                            {
                                // Set the column number that is to be sorted; default to ascending.
                                oldSorter.Column = e.Column;
                                oldSorter.Sorting = SortOrder.Ascending;
                            }

                        // Perform the sort with these new sort options.
                        listView.Sort();
                    };
        }
    }


    /// <summary>
    /// This class supports sorting a list view control
    /// </summary>
    public class ListViewItemComparer : System.Collections.Generic.IComparer<ListViewItem>, IComparer
    {
        /// <summary>
        /// Create an instance of the list view comparer
        /// </summary>
        public ListViewItemComparer()
        {}

        /// <summary>
        /// Do a comparison between two list view items
        /// </summary>
        /// <param name="x">The first item</param>
        /// <param name="y">The second item</param>
        /// <returns>and integer &lt;0 indicating x&lt;y, 0 indicate equality, and 
        /// an integer &gt;0 indicating x&gt;y
        /// </returns>
        public int Compare(ListViewItem x, ListViewItem y)
        {
            string s1 = string.Empty;
            string s2 = string.Empty;

            var result = 0;
            // An item with fewer subitems than Column counts as empty for that column.
            if (x.SubItems.Count > Column)
            {
                s1 = x.SubItems[Column].Text;
            }

            if (y.SubItems.Count > Column)
            {
                s2 = y.SubItems[Column].Text;
            }


            // Empty values sort after non-empty ones in ascending order and, because of the
            // negation below, before them in descending order.
            if (string.IsNullOrEmpty(s1) && !string.IsNullOrEmpty(s2))
            {
                result = 1;
            }
            if (!string.IsNullOrEmpty(s1) && string.IsNullOrEmpty(s2))
            {
                result = -1;
            }

            if (!string.IsNullOrEmpty(s1) && !string.IsNullOrEmpty(s2))
            {
                // The comparison is ordinal text: "B" sorts before "a", and "10" before "9".
                result = string.Compare(s1, s2, System.StringComparison.Ordinal);
            }

            // Flip the results if the sort order is descending.
            if (Sorting == SortOrder.Descending)
            {
                result = -result;
            }

            return result;
        }

        /// <summary>
        /// The column to be used for sorting
        /// </summary>
        public int Column { get; set; }

        /// <summary>
        /// The current sort order
        /// </summary>
        public SortOrder Sorting { get; set; }

        /// <summary>
        /// And implementation of IComparer.Compare
        /// </summary>
        public int Compare(object x, object y)
        {
            var itemX = x as ListViewItem;
            if (itemX != null)
            {
                var itemY = y as ListViewItem;
                if (itemY != null)
                {
                    return Compare(itemX, itemY);
                }
            }
            // Anything that is not a ListViewItem compares as equal.
            return 0;
        }
    }
}
