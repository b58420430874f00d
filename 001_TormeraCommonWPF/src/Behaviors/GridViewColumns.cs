/*
 * Attached properties on a WPF GridView keep its columns in step with a collection of
 * ColumnDescriptor objects and record the user's arrangement. Setting ColumnsSource subscribes the
 * grid to the source's default view and to its own column collection. It then builds one
 * GridViewColumn per descriptor, in ColumnOrder when that names known Ids. Source changes are
 * mirrored into every grid showing it, and changes to a grid's columns write the Id order back to
 * ColumnOrder. Static maps shared by all grids link views and column collections to grids, and a
 * guard list stops those write-backs from rebuilding the columns.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using log4net;
using System.Globalization;
using ILogger = log4net.ILog;
using Tormera.Common.WPF.Interfaces;

namespace Tormera.Common.WPF.Behaviors
{
    /// <summary>
    /// All members are static; per-grid state lives in the attached properties and in the static
    /// maps below, so one class serves every grid.
    /// </summary>
    public class GridViewColumns
    {
        /// <summary>
        /// CreateColumn looks cell templates up through this; the internal setter lets another
        /// IResourceFinderShim be put in its place.
        /// </summary>
        internal static IResourceFinderShim ResourceFinder { get; set; } = new ResourceFinderShim();

        #region GridViewName

        /// <summary>
        /// Optional grid name, default null; while it is null, CreateColumns leaves each
        /// descriptor's GridViewName as it was.
        /// </summary>
        public static readonly DependencyProperty GridNameProperty =
            DependencyProperty.RegisterAttached("GridName", typeof(string),
                typeof(GridViewColumns),
                new UIPropertyMetadata(null, GridNameChanged));

        [AttachedPropertyBrowsableForType(typeof(GridView))]
        public static string GetGridName(DependencyObject obj)
        {
            return (string)obj.GetValue(GridNameProperty);
        }

        public static void SetGridName(DependencyObject obj, string value)
        {
            obj.SetValue(GridNameProperty, value);
        }

        private static void GridNameChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            GridView gridView = obj as GridView;
            // The name prefixes the width keys, so the columns of the grid's ColumnsSource are
            // rebuilt to take their widths under it; CreateColumns gives it to the descriptors.
            var columnsSource = gridView == null ? null : GetColumnsSource(gridView);
            if (columnsSource != null)
            {
                CreateColumns(gridView, CollectionViewSource.GetDefaultView(columnsSource), GetColumnOrder(gridView));
                // After the rebuild, the Id order of the new columns is written back to
                // ColumnOrder.
                UpdateColumnOrderForGridView(gridView);
            }
        }

        #endregion

        #region ColumnsSource DependencyProperty & Methods

        /// <summary>
        /// The source is read through CollectionViewSource.GetDefaultView, so grids bound to the
        /// same GridColumnSource share one default view and the handler on it.
        /// </summary>
        public static readonly DependencyProperty ColumnsSourceProperty =
            DependencyProperty.RegisterAttached("ColumnsSource", typeof(GridColumnSource),
                typeof(GridViewColumns),
                new UIPropertyMetadata(null, ColumnsSourceChanged));

        [AttachedPropertyBrowsableForType(typeof(GridView))]
        public static GridColumnSource GetColumnsSource(DependencyObject obj)
        {
            return (GridColumnSource)obj.GetValue(ColumnsSourceProperty);
        }

        public static void SetColumnsSource(DependencyObject obj, GridColumnSource value)
        {
            obj.SetValue(ColumnsSourceProperty, value);
        }

        private static readonly IDictionary<ICollectionView, List<GridView>> GridViewsByColumnsSource
            = new Dictionary<ICollectionView, List<GridView>>();

        /// <summary>
        /// Column-collection events give only the collection as sender, so this map finds the grid
        /// to update; AddHandlers uses Add, which throws if the same collection is registered
        /// twice.
        /// </summary>
        private static readonly IDictionary<GridViewColumnCollection, GridView> GridViewsByColumnCollection
            = new Dictionary<GridViewColumnCollection, GridView>();

        /// <summary>
        /// Holds grids whose ColumnOrder is being written by UpdateColumnOrderForGridView, so
        /// ColumnOrderChanged can tell that write from an outside one.
        /// </summary>
        private static readonly List<GridView> CurrentlyUpdating = new List<GridView>();

        private static void ColumnsSourceChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            GridView gridView = obj as GridView;
            if (gridView != null)
            {
                // The old view is detached first, so the grid stops following it and its column
                // collection is not registered a second time below.
                if (e.OldValue != null)
                {
                    var oldSource = CollectionViewSource.GetDefaultView(e.OldValue);
                    if (oldSource != null) RemoveHandlers(gridView, oldSource);
                }

                if (e.NewValue != null)
                {
                    var newSource = CollectionViewSource.GetDefaultView(e.NewValue);
                    if (newSource != null)
                    {
                        AddHandlers(gridView, newSource);
                        // Handlers are attached before the build, so the Clear and Add calls in
                        // CreateColumns already reach GridView_CollectionChanged; the explicit
                        // update afterwards stores the final order.
                        CreateColumns(gridView, newSource, GetColumnOrder(gridView));
                        UpdateColumnOrderForGridView(gridView);
                    }
                }
            }
        }

        /// <summary>
        /// Never returns null: a view seen for the first time gets an empty list, which stays in
        /// the map.
        /// </summary>
        private static List<GridView> GetGridViewsForColumnSource(ICollectionView columnSource)
        {
            List<GridView> gridViews;
            if (!GridViewsByColumnsSource.TryGetValue(columnSource, out gridViews))
            {
                gridViews = new List<GridView>();
                GridViewsByColumnsSource.Add(columnSource, gridViews);
            }

            return gridViews;
        }

        private static void AddHandlers(GridView gridView, ICollectionView view)
        {
            var gridViews = GetGridViewsForColumnSource(view);
            gridViews.Add(gridView);

            // The static handler is shared by every grid on this view, so the grid list above
            // decides which grids react to a change; it is subscribed once, for the first grid.
            if (gridViews.Count == 1) view.CollectionChanged += ColumnsSource_CollectionChanged;

            var columnCollection = gridView.Columns;
            GridViewsByColumnCollection.Add(columnCollection, gridView);
            columnCollection.CollectionChanged += GridView_CollectionChanged;
        }

        /// <summary>
        /// Runs when a grid's columns are added, removed or dragged to new places, keeping its
        /// ColumnOrder in step with what is shown.
        /// </summary>
        private static void GridView_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            GridViewColumnCollection coll = sender as GridViewColumnCollection;
            if (coll != null)
            {
                GridView gridView;
                if (GridViewsByColumnCollection.TryGetValue(coll, out gridView))
                {
                    UpdateColumnOrderForGridView(gridView);
                }
            }
        }

        private static void UpdateColumnOrderForGridView(GridView gridView)
        {
            // The grid stays listed until the finally block, so the SetColumnOrder below is
            // ignored by ColumnOrderChanged instead of rebuilding the columns it was read from.
            CurrentlyUpdating.Add(gridView);
            try
            {
                var columnsSource = GetColumnsSource(gridView);
                if (columnsSource != null)
                {
                    var order = new List<int>();
                    // Example: descriptors with Ids 1, 2, 3 shown as columns headed like 3 then 1
                    // give ColumnOrder [3, 1]. First throws when a header matches no descriptor,
                    // and with equal headers the first descriptor's Id is taken.
                    foreach (var column in gridView.Columns)
                    {
                        // NOTE: yeah, yeah, it's O(n^2),
                        // because there's no column.Tag = descriptor ... 
                        var descriptor = columnsSource
                            .First(p => object.Equals(column.Header, p.Header));
                        order.Add(descriptor.Id);
                    }

                    SetColumnOrder(gridView, order.ToArray());
                }
            }
            finally
            {
                CurrentlyUpdating.Remove(gridView);
            }
        }

        private static void CreateColumns(GridView gridView, ICollectionView view, int[] columnOrder)
        {
            // Callers reach this only with ColumnsSource set; its Context, which may be null, goes
            // to each column for width storage.
            var context = GetColumnsSource(gridView).Context;
            var gridName = GetGridName(gridView);
            List<ColumnDescriptor> descriptionsToAdd = new List<ColumnDescriptor>(); ;
            // Ids in columnOrder pick descriptors from the view in that order; unknown Ids are
            // skipped, and a repeated Id adds the same descriptor twice. Example: view Ids 1, 2, 3
            // with order [3, 9, 1] give columns 3 and 1, hiding 2.
            if (columnOrder != null && columnOrder.Length != 0)
            {
                foreach (int columnId in columnOrder)
                {
                    var item = view.OfType<ColumnDescriptor>()
                        .FirstOrDefault(s => s.Id == columnId);

                    if (item != null)
                    {
                        descriptionsToAdd.Add(item);
                    }
                }
            }

            // When the order is null, empty or names no Id in the view, every descriptor is shown
            // in view order; order [9] gives 1, 2, 3.
            if (descriptionsToAdd.Count == 0)
            {
                descriptionsToAdd = view.OfType<ColumnDescriptor>()
                .ToList();
            }

            gridView.Columns.Clear();
            foreach (ColumnDescriptor viewItem in descriptionsToAdd)
            {
                // Descriptor objects are shared by every grid on this view, so a grid without its
                // own name builds later columns under the name last written here.
                if (gridName != null) viewItem.GridViewName = gridName;
                var column = CreateColumn(viewItem, context);
                gridView.Columns.Add(column);
            }
        }

        private static void RemoveHandlers(GridView gridView, ICollectionView view)
        {
            var gridViews = GetGridViewsForColumnSource(view);
            gridViews.Remove(gridView);
            // Unsubscribed with the last grid, as it was subscribed with the first.
            if (gridViews.Count == 0) view.CollectionChanged -= ColumnsSource_CollectionChanged;

            var columnCollection = gridView.Columns;
            columnCollection.CollectionChanged -= GridView_CollectionChanged;
            GridViewsByColumnCollection.Remove(columnCollection);
        }

        private static void ColumnsSource_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var columnsSource = sender as ICollectionView;
            var gridViews = GetGridViewsForColumnSource(columnsSource);
            if (gridViews == null || gridViews.Count == 0) return;

            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (var gridView in gridViews)
                    {
                        // Each grid uses its own context, so it restores the widths stored for it.
                        var context = GetColumnsSource(gridView).Context;

                        for (var i = 0; i < e.NewItems.Count; i++)
                        {
                            var column = CreateColumn(e.NewItems[i] as ColumnDescriptor, context);
                            // The column goes to its source position, or to the end when the grid
                            // shows fewer columns than that (a stored order can hide some).
                            gridView.Columns.Insert(Math.Min(e.NewStartingIndex + i, gridView.Columns.Count), column);
                        }
                    }

                    break;
                case NotifyCollectionChangedAction.Move:
                    foreach (var gridView in gridViews)
                    {
                        List<GridViewColumn> toMove = new List<GridViewColumn>();
                        // Example: columns A, B, C with one item moved from 0 to 2: A is taken
                        // out, leaving B, C, then inserted at 2, giving B, C, A.
                        for (var i = 0; i < e.OldItems.Count; i++)
                        {
                            var child = gridView.Columns[e.OldStartingIndex + i];
                            toMove.Add(child);
                        }

                        for (var i = 0; i < toMove.Count; i++)
                        {
                            // Every removal uses the same index because each one shifts the next
                            // column into it.
                            gridView.Columns.RemoveAt(e.OldStartingIndex);
                        }

                        for (var i = 0; i < e.NewItems.Count; i++)
                        {
                            var child = toMove[i];
                            gridView.Columns.Insert(e.NewStartingIndex + i, child);
                        }
                    }

                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (var gridView in gridViews)
                    {
                        for (var i = 0; i < e.OldItems.Count; i++)
                        {
                            // The column is found by its header, as UpdateColumnOrderForGridView
                            // does, because a stored order or a user drag may have moved it, and
                            // a hidden one is not there at all.
                            var column = gridView.Columns.FirstOrDefault(c => object.Equals(c.Header, ((ColumnDescriptor)e.OldItems[i]).Header));
                            if (column != null) gridView.Columns.Remove(column);
                        }
                    }

                    break;
                case NotifyCollectionChangedAction.Replace:
                    foreach (var gridView in gridViews)
                    {
                        for (var i = 0; i < e.NewItems.Count; i++)
                        {
                            var context = GetColumnsSource(gridView).Context;
                            var column = CreateColumn(e.NewItems[i] as ColumnDescriptor, context);
                            // Replacing in place builds a new column, so it restores the width
                            // from the context again and subscribes a new width handler. The old
                            // column is found by its header, as for Remove.
                            var index = gridView.Columns.IndexOf(gridView.Columns.FirstOrDefault(c => object.Equals(c.Header, ((ColumnDescriptor)e.OldItems[i]).Header)));
                            if (index >= 0) gridView.Columns[index] = column;
                        }
                    }

                    break;
                case NotifyCollectionChangedAction.Reset:
                    foreach (var gridView in gridViews)
                    {
                        // The grid's current ColumnOrder is read before Clear writes an empty one
                        // and reapplied, so a reset keeps the user's arrangement for Ids that
                        // still exist.
                        var columnOrder = GetColumnOrder(gridView);
                        gridView.Columns.Clear();
                        CreateColumns(gridView, sender as ICollectionView, columnOrder);
                    }

                    break;
                default:
                    // All five NotifyCollectionChangedAction members are handled above, so this
                    // throws only for a value outside the enum.
                    throw new ArgumentOutOfRangeException();
            }
        }

        private static GridViewColumn CreateColumn(ColumnDescriptor descriptor, IContext context)
        {
            ILogger Logger = LogManager.GetLogger(typeof(GridViewColumns));

            GridViewColumn result = new GridViewColumn();

            // A null descriptor fails this pattern, giving a bare column with no header, binding
            // or width handler.
            if (descriptor is ColumnDescriptor column)
            {
                // We need a unique key for each column's width
                string columnWidthKey = $"{column.GridViewName}_Column_{column.Id}_Width";

                // Restore the column width from the context, if available
                string widthString;

                // Example: GridViewName "Orders" and Id 4 give the key "Orders_Column_4_Width".
                // With a null context no width is read here and the handler below saves none.
                if (context != null)
                {
                    try
                    {
                        widthString = context.GetValue<string>(columnWidthKey);
                        // Widths are kept as invariant-culture text; an empty value or one of 0 or
                        // less keeps the default width. Only KeyNotFoundException is caught, so a
                        // stored value double.Parse rejects throws out of CreateColumn.
                        double width = !String.IsNullOrEmpty(widthString) ? double.Parse(widthString, CultureInfo.InvariantCulture) : 0;

                        if (width > 0)
                        {
                            result.Width = width;
                        }
                    }
                    catch (KeyNotFoundException)
                    {
                        // No saved width available, use default width
                    }
                }

                result.Header = column.Header;

                // Set up the binding for the column's display member.
                if (!String.IsNullOrEmpty(column.DisplayMember))
                {
                    // Create the binding and set it on the column
                    result.DisplayMemberBinding = new Binding(column.DisplayMember) { Mode = BindingMode.OneWay }; ;
                    // The sort property defaults to the bound member.
                    GridViewSort.SetPropertyName(result, column.DisplayMember);
                }

                // Set up the template for the column's cell
                if (!String.IsNullOrEmpty(column.CellTemplateKey))
                {
                    // WPF uses DisplayMemberBinding over CellTemplate when both are set, so a
                    // template shows only for descriptors without DisplayMember; SortPropertyName
                    // then replaces the sort name set from DisplayMember.
                    var resource = ResourceFinder.TryFindResource(column.CellTemplateKey);
                    if (resource is not DataTemplate template)
                    {
                        throw new InvalidOperationException($"The specified template key ({column.CellTemplateKey}) cannot be accessed or is not a DataTemplate.");
                    }

                    result.CellTemplate = template;
                    GridViewSort.SetPropertyName(result, column.SortPropertyName);
                }
                // Save the column width into the context whenever it changes
                ((INotifyPropertyChanged)result).PropertyChanged += (sender, e) => { if (e.PropertyName == "ActualWidth") { if (context != null) context.SetValue( columnWidthKey, ((GridViewColumn)sender).ActualWidth.ToString(CultureInfo.InvariantCulture)); } };

                // The width handler keeps the key built above, so a later GridViewName change does
                // not move where this column's width is saved.
                return result;
            }

            return result;
        }
        #endregion

        #region ColumnOrder
        /// <summary>
        /// Holds descriptor Ids in display order; when set from outside, ColumnOrderChanged
        /// rebuilds the columns in that order.
        /// </summary>
        public static readonly DependencyProperty ColumnOrderProperty =
            DependencyProperty.RegisterAttached("ColumnOrder",
                typeof(Int32[]),
                typeof(GridViewColumns),
                new UIPropertyMetadata(null, ColumnOrderChanged));

        [AttachedPropertyBrowsableForType(typeof(GridView))]
        public static Int32[] GetColumnOrder(DependencyObject obj)
        {
            return (Int32[])obj.GetValue(ColumnOrderProperty);
        }

        public static void SetColumnOrder(DependencyObject obj, Int32[] value)
        {
            obj.SetValue(ColumnOrderProperty, value);
        }

        private static void ColumnOrderChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            GridView gridView = obj as GridView;
            // Writes made by UpdateColumnOrderForGridView are skipped here. Any other set rebuilds
            // the columns, and a null or unmatched order shows all of them.
            if (gridView != null && !CurrentlyUpdating.Contains(gridView))
            {
                var columnsSource = GetColumnsSource(gridView);
                if (columnsSource != null)
                {
                    var source = CollectionViewSource.GetDefaultView(columnsSource);
                    CreateColumns(gridView, source, e.NewValue as int[]);
                }
            }
        }
        #endregion
    }
}
