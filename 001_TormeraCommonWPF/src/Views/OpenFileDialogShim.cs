using Microsoft.Win32;
using Tormera.Common.WPF.Interfaces;

namespace Tormera.Common.WPF.Views
{
    /// <summary>
    /// Class that provides an instance of <see cref="OpenFileDialog"/> usable from a View. This class
    /// must not be instantiated in a ViewModel constructor, as in that scenario the <see cref="OpenFileDialog"/>
    /// is created on the wrong Thread.
    /// </summary>
    /// <remarks>
    /// The reason for creating this shim instead of instantiating <see cref="OpenFileDialog"/> directly from a View
    /// is that the the wrong Thread is used when a View is constructed from a <see cref="System.Windows.DataTemplate"/>, if the
    /// dialog container View is created with a ViewModel provided by the WinForms <see cref="Tormera.Common.TormeraContainer"/>.
    /// Since the creation of an <see cref="OpenFileDialog"/> must take place on a Thread attached to a <see cref="System.Threading.ApartmentState.STA"/>,
    /// we shim it into a <see cref="System.Windows.Window"/> instead, which will initialize on the correct thread.
    /// </remarks>
    public class OpenFileDialogShim : IOpenFileDialogShim
    {
        #region Public methods and properties

        /// <summary>
        /// Displays a dialog box (derived from <see cref="CommonDialog"/>) that is used to control the behavior of a 
        /// dialog box.
        /// </summary>
        /// <returns>
        /// The dialog box return value, which is true if the user clicks OK or false if the user clicks Cancel.
        /// </returns>
        public bool? ShowDialog()
        {
            // Blocks until the dialog closes. Read FileName only after this returns true.
            return _realDialog.ShowDialog();
        }

        /// <summary>
        /// Gets or sets the file name selected in the dialog box.
        /// </summary>
        /// <value>
        /// The file name.
        /// </value>
        public string FileName
        {
            // When several files are selected, this returns only the first.
            get { return _realDialog.FileName; }
            set { _realDialog.FileName = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the dialog box warns when the user enters a path that does not exist.
        /// </summary>
        /// <value>
        /// The check path exists.
        /// </value>
        public bool CheckPathExists
        {
            get { return _realDialog.CheckPathExists; }
            set { _realDialog.CheckPathExists = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the dialog box allows multiple files to be selected.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [multi select]; otherwise, <c>false</c>.
        /// </value>
        public bool Multiselect
        {
            // Only takes effect if set before ShowDialog.
            get { return _realDialog.Multiselect; }
            set { _realDialog.Multiselect = value; }
        }

        /// <summary>
        /// Gets or sets the filter
        /// </summary>
        /// <value>
        /// filter string
        /// </value>
        public string Filter
        {
            // Pairs of description and pattern separated by '|', as in "Text|*.txt|All|*.*". A
            // malformed string throws when set.
            get { return _realDialog.Filter; }
            set { _realDialog.Filter = value; }
        }

        /// <summary>
        /// Gets or sets the filter index
        /// </summary>
        /// <value>
        /// filter index
        /// </value>
        public int FilterIndex
        {
            // One-based, so 2 selects the second pair of the filter, "All|*.*" in the example
            // above.
            get { return _realDialog.FilterIndex; }
            set { _realDialog.FilterIndex = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating the initial directory that is displayed by the dialog box.
        /// </summary>
        /// <value>
        /// initial directory
        /// </value>
        public string InitialDirectory
        {
            // Null or empty lets the system choose the starting folder.
            get { return _realDialog.InitialDirectory; }
            set { _realDialog.InitialDirectory = value; }
        }

        #endregion

        /// <summary>
        /// The dialog is created when the shim is constructed. That is why the thread doing the
        /// construction matters.
        /// </summary>
        private readonly OpenFileDialog _realDialog = new OpenFileDialog();
    }
}
