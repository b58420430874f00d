/*
 * Backs a two-list picker where entries move between a left list and a right list, one selected
 * entry or all at once. The lists come from an IDoubleListModel. Their ListChanged events, changes
 * to either selection, and every move re-run Evaluate. Evaluate caches four flags that the
 * can-execute checks of the four commands read.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using Tormera.Common.Commands;

namespace Tormera.Common.Gui.ViewModel
{
    public class DoubleListViewModel : NotifyPropertyChangedBase
    {
        private readonly IDoubleListModel _doubleListModel;

        private IMonitoredListEntry _selectedRightListItem;
        private IMonitoredListEntry _selectedLeftListItem;

        private bool _canMoveOneToRight;
        private bool _canMoveAllToRight;
        private bool _canMoveOneToLeft;
        private bool _canMoveAllToLeft;

        /// <summary>
        /// The parameterless constructor uses two fresh MonitoredList instances labelled "Left
        /// List" and "Right List".
        /// </summary>
        public DoubleListViewModel() : this(new MonitoredList("Left List"), new MonitoredList("Right List"))
        {
        }

        public DoubleListViewModel(IDoubleListModel model)
        {
            _doubleListModel = model;
            // Any change in either list refreshes the flags and notifies the matching list
            // property.
            _doubleListModel.LeftList.ListChanged += delegate(object sender, ListChangedEventArgs args)
            {
                Evaluate();
                OnPropertyChanged(nameof(LeftList));
            };
            _doubleListModel.RightList.ListChanged += delegate(object sender, ListChangedEventArgs args)
            {
                Evaluate();
                OnPropertyChanged(nameof(RightList));
            };

            // The can-execute lambdas read the cached flags and compute nothing, so the flags are
            // only as current as the last Evaluate.
            MoveAllToRightCommandHandler = new RelayCommand(o => MoveAllToRight(), p => _canMoveAllToRight);
            MoveOneToRightCommandHandler = new RelayCommand(o => MoveOneToRight(), p => _canMoveOneToRight);
            MoveAllToLeftCommandHandler = new RelayCommand(o => MoveAllToLeft(), p => _canMoveAllToLeft);
            MoveOneToLeftCommandHandler = new RelayCommand(o => MoveOneToLeft(), p => _canMoveOneToLeft);
            // Sets the initial flags from the lists as supplied.
            Evaluate();
        }

        public DoubleListViewModel(IMonitoredList leftList, IMonitoredList rightList) : this(new DoubleListModel(leftList, rightList))
        {
        }

        public IMonitoredList RightList => _doubleListModel.RightList;

        public IMonitoredList LeftList => _doubleListModel.LeftList;

        public IMonitoredListEntry SelectedLeftListItem
        {
            get => _selectedLeftListItem;
            set
            {
                // An unchanged selection skips Evaluate.
                if (!SetField(ref _selectedLeftListItem, value))
                {
                    return;
                }

                Evaluate();
            }
        }

        public IMonitoredListEntry SelectedRightListItem
        {
            get => _selectedRightListItem;
            set
            {
                if (!SetField(ref _selectedRightListItem, value))
                {
                    return;
                }

                Evaluate();
            }
        }

        public void MoveOneToRight()
        {
            // The entry is kept in a local first, because clearing the selection on the next line
            // would lose it. The entry is added to the right list before it is removed from the
            // left one.
            IMonitoredListEntry tempSelectedItem = SelectedLeftListItem;
            SelectedLeftListItem = null;
            RightList.Add(tempSelectedItem);
            LeftList.Remove(tempSelectedItem);
            Evaluate();
        }

        public void MoveAllToRight()
        {
            // Every left entry is copied across before the left list is emptied with one Clear.
            // After that the left selection is dropped.
            foreach (object entry in LeftList)
            {
                RightList.Add(entry);
            }

            LeftList.Clear();
            SelectedLeftListItem = null;
            Evaluate();
        }

        public void MoveOneToLeft()
        {
            // Mirrors MoveOneToRight: the entry is kept in a local, the selection cleared, and the
            // entry added left before being removed from the right.
            IMonitoredListEntry tempSelectedItem = SelectedRightListItem;
            SelectedRightListItem = null;
            LeftList.Add(tempSelectedItem);
            RightList.Remove(tempSelectedItem);
            Evaluate();
        }

        public void MoveAllToLeft()
        {
            // Mirrors MoveAllToRight: all right entries are copied, the right list cleared, and
            // then the right selection dropped.
            foreach (object entry in RightList)
            {
                LeftList.Add(entry);
            }

            RightList.Clear();
            SelectedRightListItem = null;
            Evaluate();
        }

        public ICommand MoveOneToRightCommandHandler { get; }
        public ICommand MoveAllToRightCommandHandler { get; }
        public ICommand MoveOneToLeftCommandHandler { get; }
        public ICommand MoveAllToLeftCommandHandler { get; }

        private void Evaluate()
        {
            // Example: the left list holds 3 entries with none selected, so MoveAllToRight is
            // enabled and MoveOneToRight is not.
            _canMoveOneToRight = SelectedLeftListItem != null;
            _canMoveAllToRight = LeftList.Count > 0;

            _canMoveOneToLeft = SelectedRightListItem != null;
            _canMoveAllToLeft = RightList.Count > 0;
        }
    }
}
