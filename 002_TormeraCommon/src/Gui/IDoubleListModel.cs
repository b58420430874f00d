using System;

namespace Tormera.Common.Gui
{
    /// <summary>
    /// The <see cref="IDoubleListModel"/> describes a column of lists and buttons that
    /// move items from the left list to the right list or back from the right
    /// list to the left list.  It is used for controls where you have an infinite,
    /// user-definable number of list items with given properties (as in a pin-to-signal assignment
    /// control).
    /// </summary>
    public interface IDoubleListModel
    {
        /// <summary>
        /// Gets the monitored list whose contents are to be moved into the
        /// properties of the IMonitoredList provided on the right-hand side of
        /// this object.
        /// </summary>
        /// <value>The left list.</value>
        IMonitoredList LeftList { get; }

        /// <summary>
        /// Gets the monitored list whose contents are to be moved into the
        /// properties of the IMonitoredList provided on the left-hand side of
        /// this object.
        /// </summary>
        /// <value>The right list.</value>
        IMonitoredList RightList { get; }

        /// <summary>
        /// Moves the item provided from the <see cref="LeftList"/> to the
        /// <see cref="RightList"/> and the inverse of this (the item is moved
        /// from the right list to the left list).
        /// </summary>
        /// <param name="item">The item to move to the right list.</param>
        void MoveItemToRightList(IMonitoredListEntry item);
        /// <summary>
        /// Moves the item provided from the <see cref="RightList"/> to the
        /// <see cref="LeftList"/> and the inverse of this (the item is moved
        /// from the left list to the right list).
        /// </summary>
        /// <param name="item">The item to move to the left list.</param>
        void MoveItemToLeftList(IMonitoredListEntry item);

        /// <summary>
        /// Gets raised when there is an event in the LeftList.
        /// </summary>
        event EventHandler LeftListChanged;
        /// <summary>
        /// Gets raised when there is an event in the RightList.
        /// </summary>
        event EventHandler RightListChanged;
    }
}
