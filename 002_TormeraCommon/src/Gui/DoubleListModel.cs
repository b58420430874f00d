using System;
using System.ComponentModel;
using Tormera.Common.Gui.Properties;

namespace Tormera.Common.Gui
{
	/// <summary>
	/// Holds a left and a right list, moves entries between them, and re-raises each list's change
	/// events as its own.
	/// </summary>
	public class DoubleListModel : IDoubleListModel
	{
		private readonly IMonitoredList _left;
		private readonly IMonitoredList _right;

	    /// <summary>
	    /// Creates a double list model with two new MonitoredList instances.
	    /// </summary>
	    public DoubleListModel()
			: this(new MonitoredList("LeftList"), new MonitoredList("RightList"))
		{}

		/// <summary>
		/// Creates a double list model with two user supplied lists.
		/// </summary>
		/// <param name="leftList"></param>
		/// <param name="rightList"></param>
		public DoubleListModel(IMonitoredList leftList, IMonitoredList rightList)
		{
			if (leftList == null)
			{
				throw new ArgumentNullException("leftList", Resources.TheListCannotBeNull);
			}
			if (rightList == null)
			{
				throw new ArgumentNullException("rightList", Resources.TheListCannotBeNull);
			}
			_left = leftList;
			// Handlers stay attached for the lists' lifetime. The model offers no way to detach
			// them.
			leftList.ListChanged += LeftListListChanged;
			_right = rightList;
			rightList.ListChanged += RightListListChanged;
		}

		void RightListListChanged(object sender, ListChangedEventArgs e)
		{
			if (RightListChanged != null)
			{
				// The sender passed on is the list itself, not the model.
				RightListChanged(sender, e);
			}
		}

		void LeftListListChanged(object sender, ListChangedEventArgs e)
		{
			if (LeftListChanged != null)
			{
				LeftListChanged(sender, e);
			}
		}

		/// <summary>
		/// Returns the left list. If this instance was created using the default constructor, then
		/// the list can be manipulated to supply values before the UI is displayed.
		/// </summary>
		public IMonitoredList LeftList
		{
			get { return _left; }
		}

		/// <summary>
		/// Returns the right list. If this instance was created using the default constructor, then
		/// the list can be manipulated to supply values before the UI is displayed.
		/// </summary>
		public IMonitoredList RightList
		{
			get { return _right; }
		}

		public void MoveItemToRightList(IMonitoredListEntry item)
		{
			// An item that is not in the source list is ignored. Otherwise it is removed first and
			// then appended to the end of the other list.
			if (_left.Contains(item))
			{
				_left.Remove(item);
				_right.Add(item);
			}
		}

		public void MoveItemToLeftList(IMonitoredListEntry item)
		{
			if (_right.Contains(item))
			{
				_right.Remove(item);
				_left.Add(item);
			}
		}

        /// <summary>
        /// An item in the left list is changed
        /// </summary>
        public event EventHandler LeftListChanged;

        /// <summary>
        /// An item in the right list is changed
        /// </summary>
		public event EventHandler RightListChanged;
	}
}
