/*
 * Keeps a ListView's selection and the Selected flag of ISelectableItem view models in step
 * through two independent attached boolean properties. SynchronizeToSelectableItem handles
 * SelectionChanged and writes Selected onto the removed and added items.
 * SynchronizeFromSelectableItem creates a PropertyChangeNotifier that watches ItemsSource and
 * stores it in a third attached property. It then adds every item already flagged Selected to
 * SelectedItems, once when the property is turned on and again whenever ItemsSource changes. The
 * stored notifier is what lets turning the property off detach the handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using log4net;
using Tormera.Common.Gui;
using Tormera.Common.Gui.ViewModel;

namespace Tormera.Common.WPF.Behaviors
{
    public class BindItemSelectedBehavior
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(BindItemSelectedBehavior));

        public static readonly DependencyProperty SynchronizeToSelectableItemProperty = DependencyProperty.RegisterAttached
            ("SynchronizeToSelectableItem", typeof(bool), typeof(BindItemSelectedBehavior), new UIPropertyMetadata(false, SynchronizeToSelectableChanged));

        [System.Windows.AttachedPropertyBrowsableForType(typeof(ListView))]
        public static bool GetSynchronizeToSelectableItem(DependencyObject obj)
        {
            return (bool)obj.GetValue(SynchronizeToSelectableItemProperty);
        }

        public static void SetSynchronizeToSelectableItem(DependencyObject obj, bool value)
        {
            obj.SetValue(SynchronizeToSelectableItemProperty, value);
        }

        private static void SynchronizeToSelectableChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var lv = d as ListView;
            if (lv != null)
            {
                // OldValue and NewValue are boxed bools, and the nullable cast turns any other
                // value into false. Only a change from true removes the handler, and only a change
                // to true adds it.
                if ((e.OldValue as bool?).GetValueOrDefault())
                {
					lv.SelectionChanged -= PropagateSelectionChangesToViewModel;
                }

                if ((e.NewValue as bool?).GetValueOrDefault())
                {
					lv.SelectionChanged += PropagateSelectionChangesToViewModel;
                }
            }
        }

        /// <summary>
        /// Removed items are cleared before added items are set. Cast throws when an item does not
        /// implement ISelectableItem, and the catch logs that exception before rethrowing it.
        /// </summary>
        private static void PropagateSelectionChangesToViewModel(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                var listView = sender as ListView;
                // Selection changes on a list with no ItemsSource are ignored.
                if (listView != null && listView.ItemsSource != null)
                {
                    using (new CursorHelper())
                    {
                        foreach (var item in e.RemovedItems.Cast<ISelectableItem>())
                        {
                            item.Selected = false;
                        }

                        foreach (var item in e.AddedItems.Cast<ISelectableItem>())
                        {
                            item.Selected = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Debug("Exception propagating list changes to view model.", ex);
                throw;
            }
        }

        public static readonly DependencyProperty SynchronizeFromSelectableItemProperty = DependencyProperty.RegisterAttached
            ("SynchronizeFromSelectableItem", typeof(bool), typeof(BindItemSelectedBehavior), new UIPropertyMetadata(false, SynchronizeFromSelectableChanged));

        [AttachedPropertyBrowsableForType(typeof(ListView))]
        public static bool GetSynchronizeFromSelectableItem(DependencyObject obj)
        {
            return (bool)obj.GetValue(SynchronizeFromSelectableItemProperty);
        }

        public static void SetSynchronizeFromSelectableItem(DependencyObject obj, bool value)
        {
            obj.SetValue(SynchronizeFromSelectableItemProperty, value);
        }

        /// <summary>
        /// Holds the notifier created for each ListView, so the one attached when
        /// SynchronizeFromSelectableItem was turned on can be found and detached when it is turned
        /// off.
        /// </summary>
        public static readonly DependencyProperty ChangeNotifierProperty = DependencyProperty.RegisterAttached
            ("ChangeNotifier", typeof(PropertyChangeNotifier), typeof(BindItemSelectedBehavior), new UIPropertyMetadata());

        internal static PropertyChangeNotifier GetChangeNotifier(DependencyObject obj)
        {
            return (PropertyChangeNotifier)obj.GetValue(ChangeNotifierProperty);
        }

        internal static void SetChangeNotifier(DependencyObject obj, PropertyChangeNotifier value)
        {
            obj.SetValue(ChangeNotifierProperty, value);
        }

        private static void SynchronizeFromSelectableChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var lv = d as ListView;
            if (lv != null)
            {
                if ((e.OldValue as bool?).GetValueOrDefault())
                {
					// The handler is detached and the slot cleared, so the old notifier no longer
					// drives this list.
					var notifier = GetChangeNotifier(lv);
                    if (notifier != null)
                    {
                        notifier.ValueChanged -= ItemsSourceChanged;
                        SetChangeNotifier(lv, null);
                    }
                }

                if ((e.NewValue as bool?).GetValueOrDefault())
                {
					// A new notifier is created on each change to true, and it watches the list's
					// ItemsSource property by name.
					var notifier = new PropertyChangeNotifier(lv, "ItemsSource");
                    notifier.ValueChanged += ItemsSourceChanged;
                    SetChangeNotifier(lv, notifier);

					// The current ItemsSource is applied here as well as on later changes.
					// SelectedItems is cleared first, so the selection mirrors exactly the items
					// flagged Selected.
					var source = lv.ItemsSource as IEnumerable<ISelectableItem>;
					if (source != null)
					{
						lv.SelectedItems.Clear();
						InitializeSelectionFromItemSource(lv, source);
					}
                }
            }
        }

        /// <summary>
        /// Recovers the list from the notifier's PropertySource and the new collection from its
        /// Value. Unlike the initial pass, SelectedItems is not cleared before flagged items are
        /// added.
        /// </summary>
        private static void ItemsSourceChanged(object sender, EventArgs e)
        {
            var notifier = sender as PropertyChangeNotifier;
            if (notifier != null)
            {
                var listView = notifier.PropertySource as ListView;
                if (listView != null)
                {
					var source = notifier.Value as IEnumerable<ISelectableItem>;
					if (source != null)
					{
						InitializeSelectionFromItemSource(listView, source);
					}
				}
            }
        }

		/// <summary>
		/// Each add can raise SelectionChanged. If SynchronizeToSelectableItem is also on, that
		/// event writes Selected = true back onto the same item.
		/// </summary>
		private static void InitializeSelectionFromItemSource(ListView listView, IEnumerable<ISelectableItem> itemsSource)
		{
            foreach (ISelectableItem item in itemsSource.Where(p => p.Selected))
            {
                listView.SelectedItems.Add(item);
            }
        }
    }
}
