/*
 * WinForms control that builds a chain of nested name handlers from the user's choices and shows a
 * sample file name for it. GenerateSampleName links the selected list entries in list order, then
 * wraps them in the folder handler, the non-configurable handler and, when rename is chosen, the
 * collision handler, leaving the outermost in outerHandler. Setting NameHandler runs the reverse:
 * PopulateCurrentSettings walks a saved chain back into the list, folder box and radio buttons,
 * then the chain is rebuilt. List, folder and radio events and the handler setters all rebuild the
 * chain and raise NamingChanged. The handler objects are reused between rebuilds and have their
 * InnerHandler rewired in place each time.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using log4net;
using log4net.Config;
using Tormera.Common.NameHandling;

namespace Tormera.Common.Gui
{
    [Obsolete("View replaced with a WPF Version", false)]
    public partial class ConfigureNaming : UserControl
    {
        /// <summary>
        /// Outermost handler of the last built chain, returned by NameHandler; it is null only
        /// while a rebuild or restore is running.
        /// </summary>
        private INameHandler outerHandler;
        /// <summary>
        /// Folder handler; each rebuild overwrites its LocalName with the folder box text, and
        /// restoring a saved chain replaces the instance with the saved one.
        /// </summary>
        private ConstantEntryNameHandler constant = new ConstantEntryNameHandler("..\\Data");
        /// <summary>
        /// Wraps the chain only while Overwrite is false; PopulateCurrentSettings recognises a
        /// saved chain's outer handler by comparing it to this object's exact type.
        /// </summary>
        private INestedNameHandler collisionHandler = new RenameAsCopyNameHandler();
        private readonly ILog logger = LogManager.GetLogger(typeof(ConfigureNaming));

        public event EventHandler NamingChanged;

        private void RaiseNamingChanged()
        {
            if (NamingChanged != null)
                NamingChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Inserted between the collision handler and the folder handler; while null, that layer is
        /// left out.
        /// </summary>
        private INestedNameHandler nonConfigurableHandler;

        public ConfigureNaming()
        {
            // Pushes a log4net NDC entry for the constructor's duration; disposing the using scope
            // pops it.
            using (ThreadContext.Stacks["NDC"].Push("ConfigureNaming..ctor"))
            {
                InitializeComponent();
                // Subscribed before the first build so that every later change to the selected
                // list rebuilds the chain.
                doubleListNaming.Model.RightListChanged += Model_RightListChanged;
                // Builds the chain once at construction, so NameHandler returns a chain even
                // before anything is selected.
                GenerateSampleName();
            }
        }

        /// <summary>
        /// Rebuilds outerHandler from scratch and refreshes the sample label. Wrapping order from
        /// the outside in: collision handler, non-configurable handler, folder handler, then the
        /// selected handlers.
        /// </summary>
        private void GenerateSampleName()
        {
            outerHandler = null;
            INestedNameHandler inner = null;
            // Links each selected handler to the next one; for the list [A, B, C] this gives
            // A.Inner = B, B.Inner = C, C.Inner = null, with outerHandler = A.
            foreach (object selectedItem in doubleListNaming.Model.RightList)
            {
                DoubleListDirectoryEntry selectedEntry = selectedItem as DoubleListDirectoryEntry;
                INestedNameHandler handler = selectedEntry.NameHandler as INestedNameHandler;
                if (handler != null)
                {
                    // Clears any inner handler left from an earlier build, so the last selected
                    // handler ends the chain.
                    handler.InnerHandler = null;
                }

                if (inner != null)
                {
                    inner.InnerHandler = handler;
                }

                inner = handler;
                if (outerHandler == null)
                {
                    outerHandler = inner;
                }
            }
            // Stands in as the innermost handler when nothing is selected, so the wrappers below
            // always have something to wrap.
            if (outerHandler == null)
                outerHandler = new NullNestedNameHandler();

            if (constant != null)
            {
                constant.LocalName = textFolderWithBrowse.Folder;
                constant.InnerHandler = outerHandler;
                outerHandler = constant;
            }

            if (nonConfigurableHandler != null)
            {
                nonConfigurableHandler.InnerHandler = outerHandler;
                outerHandler = nonConfigurableHandler;
            }

            // Rename mode is the only case that adds collision handling; in overwrite mode the
            // chain starts at the non-configurable or folder layer.
            if (!Overwrite && collisionHandler != null)

            {
                collisionHandler.InnerHandler = outerHandler;
                outerHandler = collisionHandler;
            }
            // The label stays blank when nothing is selected, even though a chain exists;
            // otherwise the sample is resolved with a DummyParameterResolver.
            labelSampleFileName.Text = doubleListNaming.Model.RightList.Count == 0 ? string.Empty : outerHandler.FileName(new DummyParameterResolver());
        }

        void Model_RightListChanged(object sender, EventArgs e)
        {
            using (ThreadContext.Stacks["NDC"].Push("ConfigureNaming.Model_RightListChanged"))
            {
                GenerateSampleName();
                RaiseNamingChanged();
            }
        }

        /// <summary>
        /// Reads a saved chain back into the controls. The folder, radio and list events
        /// are detached while it runs, so moving items and setting the folder do not rebuild the
        /// chain halfway.
        /// </summary>
        private void PopulateCurrentSettings(INameHandler handler)
        {
            doubleListNaming.Model.RightListChanged -= Model_RightListChanged;
            textFolderWithBrowse.OnFolderChanged -= textFolderWithBrowse_OnFolderChanged;
            radioOverwrite.CheckedChanged -= NamingOptionCheckedChanged;
            radioRename.CheckedChanged -= NamingOptionCheckedChanged;

            // Components of an earlier chain go back to the available list first.
            foreach (IMonitoredListEntry selected in new ArrayList(doubleListNaming.Model.RightList))
                doubleListNaming.Model.MoveItemToLeftList(selected);

            // Cleared so that the first handler recognised below becomes the outer handler.
            outerHandler = null;
            INestedNameHandler current = handler as INestedNameHandler;
            INestedNameHandler constantHandler = null;
            logger.Debug("Populating naming settings.");
            if (current != null)
            {
                // If collision resolution handler has been added, then use one radio button
                if (string.Equals(current.GetType().FullName, collisionHandler.GetType().FullName, StringComparison.Ordinal))
                {
                    logger.Debug("Saw a valid collision handler.");
                    radioRename.Checked = true;
                    outerHandler = current;
                    collisionHandler = current;
                    current = current.InnerHandler as INestedNameHandler;
                }
                else
                {
                    logger.DebugFormat("First item type ({0}) does not match the specified collision handler type ({1}).", current.GetType().FullName, collisionHandler.GetType().FullName);

                    // Any other outer handler type means the saved chain had no collision layer,
                    // so overwrite mode is selected.
                    radioOverwrite.Checked = true;
                }
            }
            else
            {
                // A null or non-nested handler skips the walk entirely, leaving the selected list
                // empty.
                logger.Debug("currentHandler is null");
            }

            // While there are more handlers
            while (current != null)
            {
                logger.DebugFormat("Processing handler ({0}).", current.GetType().FullName);

                // Only the first ConstantEntryNameHandler met becomes the folder setting; any
                // later one is matched against the list like any other handler.
                if (constantHandler == null)
                {
                    ConstantEntryNameHandler constant = current as ConstantEntryNameHandler;

                    if (constant != null)
                    {
                        logger.DebugFormat("Handler was the first ConstantEntryNameHandler Local name = {0}.", constant.LocalName);
                        this.constant = constant;

                        constantHandler = constant;
                        // Setting the folder would normally trigger a rebuild, but that event is
                        // detached during the restore.
                        textFolderWithBrowse.Folder = constant.LocalName;

                        if (outerHandler == null)
                            outerHandler = this.constant;

                        current = constant.InnerHandler as INestedNameHandler;
                        // Skips list matching so the folder handler never lands in the selected
                        // list.
                        continue;
                    }
                }

                // Moves the first available entry whose handler is equivalent to the current one,
                // so saved order becomes list order. Handlers with no equivalent entry are passed
                // over, but the walk still continues to their inner handlers.
                foreach (DoubleListDirectoryEntry leftItem in doubleListNaming.Model.LeftList)
                {
                    if (leftItem.NameHandler.IsEquivalentTo(current))
                    {
                        // If there's no outer handler save the current one
                        if (outerHandler == null)
                        {
                            outerHandler = current;
                        }
                        doubleListNaming.Model.MoveItemToRightList(leftItem);
                        break;
                    }
                }

                // Process the next handler
                current = current.InnerHandler as INestedNameHandler;
            }

            // Reattaches the same four handlers that were detached at the start, so later user
            // edits rebuild the chain again.
            textFolderWithBrowse.OnFolderChanged += textFolderWithBrowse_OnFolderChanged;
            radioOverwrite.CheckedChanged += NamingOptionCheckedChanged;
            radioRename.CheckedChanged += NamingOptionCheckedChanged;
            doubleListNaming.Model.RightListChanged += Model_RightListChanged;
        }

        /// <summary>
        /// Shared by both radio buttons; switching mode raises CheckedChanged on each of them, so
        /// the chain is rebuilt twice.
        /// </summary>
        private void NamingOptionCheckedChanged(object sender, EventArgs e)
        {
            using (ThreadContext.Stacks["NDC"].Push("ConfigureNaming.NamingOptionCheckedChanged"))
            {
                GenerateSampleName();
                RaiseNamingChanged();
            }
        }

        [DefaultValue((string)null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public INameHandler NameHandler
        {
            // Does not raise NamingChanged itself. The getter returns a chain rebuilt from the
            // controls, which can differ from the value that was set, because unmatched handlers
            // are dropped.
            set
            {
                PopulateCurrentSettings(value);
                GenerateSampleName();
            }
            get { return outerHandler; }
        }

        /// <summary>
        /// Returns false and logs a warning instead of throwing if adding the entry fails.
        /// </summary>
        public bool AddSelectableNameHandler(string caption, INameHandler handlerToAdd)
        {
            bool added = false;

            try
            {
                doubleListNaming.Model.LeftList.Add(new DoubleListDirectoryEntry(caption, handlerToAdd));
                added = true;
            }
            catch (Exception ex)
            {
                logger.Warn("Caught exception while attempting to add the name handler.", ex);
            }
            return added;
        }

        [ReadOnly(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public INestedNameHandler CollisionResolutionNameHandler
        {
            set
            {
                // Null is rejected because rename mode needs a collision handler to wrap the
                // chain; to drop collision handling, use Overwrite instead.
                if (value == null)
                    throw new ArgumentNullException("value", ConfigureNamingText.NullCollisionNotSupported);

                using (ThreadContext.Stacks["NDC"].Push("ConfigureNaming.CollisionResolutionNameHandler"))
                {
                    collisionHandler = value;

                    GenerateSampleName();
                    RaiseNamingChanged();
                }
            }

            get { return collisionHandler; }
        }

        [DefaultValue((string)null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public INestedNameHandler NonConfigurableNameHandler
        {
            // Null is accepted here and simply removes that layer from the chain.
            set
            {
                using (ThreadContext.Stacks["NDC"].Push("ConfigureNaming.NonConfigurableNameHandler"))
                {
                    nonConfigurableHandler = value;

                    GenerateSampleName();
                    RaiseNamingChanged();
                }
            }
            get { return nonConfigurableHandler; }
        }

        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Overwrite
        {
            // Checks only one button; the other radio in the same group box clears automatically,
            // and its CheckedChanged rebuilds the chain.
            set
            {
                RadioButton rb = (value ? radioOverwrite : radioRename);
                rb.Checked = true;
            }

            get
            {
                return radioOverwrite.Checked;
            }
        }

        /// <summary>
        /// Validity depends only on the folder box.
        /// </summary>
        public bool IsValid()
        {
            return textFolderWithBrowse.IsValid();
        }

        void textFolderWithBrowse_OnFolderChanged(object sender, EventArgs e)
        {
            using (ThreadContext.Stacks["NDC"].Push("ConfigureNaming.textFolderWithBrowse_OnFolderChanged"))
            {
                GenerateSampleName();
                RaiseNamingChanged();
            }
        }
    }
}
