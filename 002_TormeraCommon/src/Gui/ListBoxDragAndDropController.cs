using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using log4net;
using Tormera.Common.Commands;

namespace Tormera.Common.Gui
{
    /// <summary>
    /// A controller that handles drag and drop of elements in a ListBox
    /// </summary>
    public sealed class ListBoxDragAndDropController : IComponent
    {
        #region Definitions

        /// <summary>
        /// The distance that needs to be covered to detect a drag event
        /// </summary>
        private const double MinimumDragDistance = 5d;

        #endregion Definitions

        #region Member variables

        private readonly ILog logger = LogManager.GetLogger(typeof (ListBoxDragAndDropController));

        /// <summary>
        /// The underlying monitored list
        /// </summary>
        private IMonitoredList monitoredList;

        /// <summary>
        /// The ListBox that is being controlled here
        /// </summary>
        private ListBox listBox;

        /// <summary>
        /// The starting point of the currently executing drag event
        /// </summary>
        private Point DragStart;

        /// <summary>
        /// This is the data object that will transfered to the target list in the drag and drop event
        /// </summary>
        private ListMoveDataObject currentDragObject;

        #endregion Member variables

        /// <summary>
        /// Create an instance of the drag and drop controller
        /// </summary>
        /// <param name="underlyingList">The underlying list that supplies the items.</param>
        /// <param name="display">The listbox that is being controlled.</param>
        public ListBoxDragAndDropController(IMonitoredList underlyingList, ListBox display)
        {
            // Both arguments are checked before anything is bound, so a failed construction
            // changes neither the list nor the box.
            if (underlyingList == null)
            {
                throw new ArgumentNullException("underlyingList", CommonResources.UnderlyingListCannotBeNull);
            }
            if (display == null)
            {
                throw new ArgumentNullException("display", CommonResources.ListBoxCannotBeNull);
            }

            // Every log line written inside this block carries the NDC tag; disposing the returned
            // scope pops it again.
            using (ThreadContext.Stacks["NDC"].Push("ListBoxDragAndDropController..ctor"))
            {
                monitoredList = underlyingList;
                listBox = display;

                logger.Debug("Setting data binding.");
                // The box is bound to the monitored list object itself, and DisplayMember "Text"
                // shows each entry by its Text property.
                listBox.DataSource = monitoredList;
                listBox.DisplayMember = "Text";
                logger.Debug("Data binding set.");

                // Without AllowDrop the box never raises DragEnter or DragDrop, so no drop could
                // land here.
                listBox.AllowDrop = true;

                AttachEventHandlers();
            }
        }

        /// <summary>
        /// Attach to the events of the underlying ListBox
        /// </summary>
        private void AttachEventHandlers()
        {
            // DetachEventHandlers must remove exactly this set of four handlers, or a disposed
            // controller would keep receiving events.
            listBox.MouseDown += listBox_MouseDown;
            listBox.MouseMove += listBox_MouseMove;
            listBox.DragEnter += listBox_DragEnter;
            listBox.DragDrop += listBox_DragDrop;
        }

        /// <summary>
        /// Detach from the underlying ListBox
        /// </summary>
        private void DetachEventHandlers()
        {
            listBox.MouseDown -= listBox_MouseDown;
            listBox.MouseMove -= listBox_MouseMove;
            listBox.DragEnter -= listBox_DragEnter;
            listBox.DragDrop -= listBox_DragDrop;
        }

        #region Interface implementation

        /// <summary>
        /// This method gets called when the mouse is pressed on the listbox
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="e">Arguements for the mouse event.</param>
        private void listBox_MouseDown(object sender, MouseEventArgs e)
        {
            // When called off the UI thread, the same handler is re-run on the UI thread with the
            // original sender and arguments; only the else branch does any work.
            if (listBox.InvokeRequired)
            {
                // To get back on the UI thread
                listBox.Invoke(new MouseEventHandler(listBox_MouseDown), sender, e);
            }
            else
            {
                logger.DebugFormat("listBox_MouseDown triggered with sender: {0}, Button : {1}, Clicks = {2}", (sender as ListBox)?.Name, e.Button, e.Clicks);
                using (ThreadContext.Stacks["NDC"].Push("ListBoxDragAndDropController.listBox_MouseDown"))
                {
                    // This event occurs on a mouse down in the listbox.
                    // It checks to see if the mouse down was in an item in the list, and
                    // if so, initiates a drag
                    try
                    {
                        // A drag object from an earlier press that did not become a drag is dropped.
                        currentDragObject = null;
                        var currentListBox = (ListBox) sender;
                        // An empty list has nothing to drag, so no drag object is prepared.
                        if (currentListBox.Items.Count == 0) return;

                        // See if this was a left mouse down
                        if ((e.Button == MouseButtons.Left) && (e.Clicks == 1))
                        {
                            // Remember the point where the mouse down occurred
                            DragStart = e.Location;

                            // See which item was clicked
                            int index = currentListBox.IndexFromPoint(e.Location);
                            logger.DebugFormat("Index for item = {0}", index);
                            // IndexFromPoint gives -1 when no item is under the click, and then no
                            // new drag object is created.
                            if (index >= 0)
                            {
                                // The 'as' cast yields null for an item that is not an
                                // IMonitoredListEntry, and the drag object then carries a null
                                // entry.
                                var currentItem = currentListBox.Items[index] as IMonitoredListEntry;
                                // The source list travels with the entry so that the drop target
                                // can remove the entry from whichever list it came from.
                                currentDragObject = new ListMoveDataObject(monitoredList, currentItem);
                            }
                        }
                    }
                    catch (Exception x)
                    {
                        logger.Error("Caught exception in listBox_MouseDown.", x);
                    }
                }
            }
        }

        /// <summary>
        /// This event handler gets called whenever something is dragged into the list box using a drag and drop
        /// event.
        /// </summary>
        /// <param name="sender">The sender of the event. This should be the ListBox, but may be another control
        /// with a drag and drop action.</param>
        /// <param name="e">The arguement for the event. Contains data provided by the sender.</param>
        private void listBox_DragEnter(object sender, DragEventArgs e)
        {
            logger.DebugFormat("listBox_DragEnter triggered with sender: {0}, EventArge {1}", sender, e);
            if (listBox.InvokeRequired)
            {
                // To get back on the UI thread
                listBox.Invoke(new DragEventHandler(listBox_DragEnter), sender, e);
            }
            else
            {
                using (ThreadContext.Stacks["NDC"].Push("ListBoxDragAndDropController.listBox_DragEnter"))
                {
                    // Check to see if the event contains our dataformat
                    if (e.Data.GetDataPresent((typeof (ListMoveDataObject))))
                    {
                        logger.Debug("Data present of type ListMoveDataObject.");
                        // Move is the only effect DoDragDrop offers, so accepting with any other
                        // effect would refuse the drop.
                        e.Effect = DragDropEffects.Move;
                    }
                    else
                    {
                        logger.Debug("Data of type ListMoveDataObject not available.");
                        e.Effect = DragDropEffects.None;
                    }
                }
            }
        }

        /// <summary>
        /// This event is called when something gets dropped into the ListBox from a drag and drop
        /// event initiated by another control.
        /// </summary>
        /// <param name="sender">The sender of the event. This should be the ListBox</param>
        /// <param name="e">The event argument containing transfered data.</param>
        private void listBox_DragDrop(object sender, DragEventArgs e)
        {
            if (listBox.InvokeRequired)
            {
                // To get back on the UI thread
                listBox.Invoke(new DragEventHandler(listBox_DragDrop), sender, e);
            }
            else
            {
                using (ThreadContext.Stacks["NDC"].Push("ListBoxDragAndDropController.listBox_DragDrop"))
                {
                    try
                    {
                        if (e.Data.GetDataPresent((typeof (ListMoveDataObject))))
                        {
                            // Get the ListMoveDataObject from the event
                            var dragData = e.Data.GetData(typeof (ListMoveDataObject)) as ListMoveDataObject;
                            // Get the sender (the listbox) and the index into the list.
                            ListBox currentListBox = (ListBox) sender;
                            // e.X and e.Y are screen coordinates, so they are converted to client
                            // coordinates before hit-testing; a drop below the last item gives -1.
                            int newIndex = currentListBox.IndexFromPoint(currentListBox.PointToClient((new Point(e.X, e.Y))));
                            // Find where this object came from.
                            int oldIndex = dragData.SourceList.IndexOf(dragData.Entry);
                            // This is a reference comparison: within the same list the drop is a
                            // reorder, and from another controller's list it is a move between
                            // lists.
                            bool sameSource = dragData.SourceList == monitoredList;

                            logger.DebugFormat(System.Globalization.CultureInfo.InvariantCulture, "Dropping data {0} into list {1} at position {2} (was position {3} in list {4}).", dragData.Entry, monitoredList.ListName, newIndex, oldIndex, dragData.SourceList.ListName);
                            StackTrace st = new StackTrace(true);
                            logger.Debug(st.ToString());

                            if (sameSource && (newIndex == oldIndex))
                            {
                                logger.Debug("The new index is the same as the old one. Ignoring request.");
                            }

                            if (!sameSource || (newIndex != oldIndex))
                            {
                                // The entry is removed before it is inserted. For [A,B,C,D,E],
                                // dropping B on index 3 gives [A,C,D,B,E], so B lands after D.
                                dragData.SourceList.Remove(dragData.Entry);
                                // -1 means the drop fell below the last item, so the entry is
                                // appended.
                                if (newIndex > -1)
                                    monitoredList.Insert(newIndex, dragData.Entry);
                                else
                                    monitoredList.Add(dragData.Entry);
                                // Selecting the moved entry keeps it highlighted at its new
                                // position.
                                listBox.SelectedItem = dragData.Entry;
                            }
                        }
                    }
                    catch (Exception x)
                    {
                        logger.Error("Caught exception dropping item in listbox.", x);
                    }
                }
            }
        }

        /// <summary>
        /// This event gets called on mouse moves over this ListBox.
        /// </summary>
        /// <param name="sender">The source of the event</param>
        /// <param name="e">The event arguement</param>
        private void listBox_MouseMove(object sender, MouseEventArgs e)
        {
            if (listBox.InvokeRequired)
            {
                // To get back on the UI thread
                listBox.Invoke(new MouseEventHandler(listBox_MouseMove), sender, e);
            }
            else
            {
                using (ThreadContext.Stacks["NDC"].Push("ListBoxDragAndDropController.listBox_MouseMove"))
                {
                    lock (this)
                    {
                        // See if a drag and drop event should be started.
                        if ((e.Button == MouseButtons.Left) && (currentDragObject != null) && PointsExceedMinimumDistance(DragStart, e.Location))
                        {
                            // Send the data to the underlying container.
                            listBox.DoDragDrop(currentDragObject, DragDropEffects.Move);
                            // DoDragDrop returns only when the drag ends, so clearing the object
                            // here stops further moves in the same press from starting a second
                            // drag.
                            currentDragObject = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks to see if the distance between two points is larger than the minimum
        /// distance needed to trigger a drag and drop event
        /// </summary>
        /// <param name="start">The starting poitn of the drag</param>
        /// <param name="location">The ending poitn of the drag</param>
        /// <returns>True if the drag event is started.</returns>
        private static bool PointsExceedMinimumDistance(Point start, Point location)
        {
            // Square the distances
            double distXSquare = Math.Pow(start.X - location.X, 2);
            double distYSquare = Math.Pow(start.Y - location.Y, 2);

            // Add them together
            double sumOfSquares = distXSquare + distYSquare;

            // Get the square root of the sum of the squares (pythagoras)
            double distance = Math.Sqrt(sumOfSquares);

            // See if the moved distance is greater than minimum drag track width
            // The comparison is strictly greater: a move of 3 by 4 pixels is exactly 5 and starts
            // no drag, while 4 by 4 (about 5.66) does.
            return distance > MinimumDragDistance;
        }

        #endregion Interface implementation

        #region Implementation of IComponent

        /// <summary>
        /// Event that is fired on dispose.
        /// </summary>
        public event EventHandler Disposed;

        /// <summary>
        /// The (unused) site implementation required by IComponent
        /// </summary>
        public ISite Site { get; set; }

        /// <summary>
        /// Standard disposal event
        /// </summary>
        public void Dispose()
        {
            // After an explicit dispose the finalizer has nothing left to do, so it is suppressed.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Indicates if dispose has been called.
        /// </summary>
        private bool isDisposed;

        /// <summary>
        /// Do the dispose
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!isDisposed)
            {
                // The flag is set first, so a second Dispose, or the finalizer after Dispose, does
                // nothing and Disposed is raised at most once.
                isDisposed = true;
                // Handlers are detached only on explicit dispose, because on the finalizer path
                // the ListBox may already have been collected.
                if (disposing)
                {
                    DetachEventHandlers();
                    monitoredList = null;
                    listBox = null;
                }

                // Disposed is also raised on the finalizer path, from the finalizer thread.
                if (Disposed != null)
                {
                    Disposed(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Finalizer, used to release control and unmanaged resources
        /// (well... managed in this case)
        /// </summary>
        ~ListBoxDragAndDropController()
        {
            Dispose(false);
        }

        #endregion Implementation of IComponent
    }
}
