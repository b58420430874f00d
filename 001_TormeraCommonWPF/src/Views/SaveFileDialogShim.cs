using Microsoft.Win32;
using Tormera.Common.WPF.Interfaces;

namespace Tormera.Common.WPF.Views
{
    /// <summary>
    /// Class that provides an instance of <see cref="SaveFileDialog"/> usable from a View. This class
    /// must not be instantiated in a ViewModel constructor, as in that scenario the <see cref="SaveFileDialog"/>
    /// is created on the wrong Thread.
    /// </summary>
    public class SaveFileDialogShim : ISaveFileDialogShim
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
            // Blocks until the user closes the dialog. Read FileName only after true.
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
            get => _realDialog.FileName;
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
            get => _realDialog.CheckPathExists;
            set { _realDialog.CheckPathExists = value; }
        }

        /// <summary>
        /// Gets or sets the filter
        /// </summary>
        /// <value>
        /// filter string
        /// </value>
        public string Filter
        {
            // Pairs of description and pattern separated by '|', for example "CSV|*.csv|All|*.*".
            get => _realDialog.Filter;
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
            // One-based, so 1 picks the first pair of the filter.
            get => _realDialog.FilterIndex;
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
            get => _realDialog.InitialDirectory;
            set { _realDialog.InitialDirectory = value; }
        }
        #endregion

        /// <summary>
        /// Built when the shim is constructed, so the shim must be created on an STA thread.
        /// </summary>
        private readonly SaveFileDialog _realDialog = new SaveFileDialog();

        public bool CreatePrompt {
            // When true, the user is asked before a file that does not exist yet is named.
            get => _realDialog.CreatePrompt;
            set => _realDialog.CreatePrompt = value;
        }

        public bool OverwritePrompt
        {
            // When true, the user is asked before an existing file is replaced.
            get => _realDialog.OverwritePrompt;
            set => _realDialog.OverwritePrompt = value;
        }

        public string Title
        {
            // Null or empty leaves the system's default caption.
            get => _realDialog.Title;
            set => _realDialog.Title = value;
        }

    }
}
