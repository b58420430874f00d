/*
 * View model for a checked combo box, with a read-only list of selectable items, the selected
 * subset, text summarizing the selection, and an all-items toggle.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Tormera.Common.Gui.ViewModel
{
    public interface ICheckedComboBoxViewModel : INotifyPropertyChanged, INotifyPropertyChanging
    {
        ReadOnlyObservableCollection<ISelectableItem> Items { get; }
        string SelectedItemsText { get; set; }
        IEnumerable<ISelectableItem> SelectedItems { get; }

        /// <summary>
        /// A replaceable callback that receives this view model and lets callers decide how the
        /// selected-items text is built.
        /// </summary>
        Action<ICheckedComboBoxViewModel> UpdateSelectedItemText { get; set; }

        string AllItemsText { get; set; }
        /// <summary>
        /// Being nullable, this gives a third state beside all checked and none checked.
        /// </summary>
        bool? AllItemsState { get; set; }
    }
}
