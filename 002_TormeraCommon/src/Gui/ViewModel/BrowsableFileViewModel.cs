/*
 * Holds the state behind a file picker field. The path is stored relative to a chosen base folder,
 * and the absolute form is worked out on demand through an IFileUtility. Writing either
 * RelativePath or FullPath ends in the RelativePath setter. That setter notifies both properties
 * and passes PathChanged to EventHelperExtensions.Raise, and the handlers added by
 * OnRelativePathChange hang off that event. The remaining properties are options for the browse
 * dialog. Validation through IDataErrorInfo gives a message only when FileMustExist is set and a
 * non-blank path names no existing file.
 */
using System;
using System.ComponentModel;
using System.IO;

namespace Tormera.Common.Gui.ViewModel
{
    public class BrowsableFileViewModel : NotifyPropertyChangedBase, IDataErrorInfo
    {
        private string _relativePath;
        private string _browseDescription;
        private bool _showReadOnly;
        private bool _readOnly;
        private StandardFolder _standardFolder;
        private bool _allowModification;
        private readonly IFileUtility _fileUtility;
        private bool _fileMustExist;
        private string _filter;
        private int _filterIndex;

        public BrowsableFileViewModel()
        {
            BrowseDescription = "Please select an appropriate file for this operation.";
            Filter = CommonResources.AllFilesFilter;
            _standardFolder = StandardFolder.None;
            // This class has no constructor that takes another IFileUtility, so every conversion
            // between relative and full paths goes through this FileUtility instance.
            _fileUtility = new FileUtility();
            _allowModification = true;
        }

        public string RelativePath
        {
            get => _relativePath;
            set
            {
                // The FullPath notification and PathChanged run only when SetField returns true,
                // so assigning the same path again does not call the save actions again.
                if (SetField(ref _relativePath, value))
                {
                    // FullPath has no backing field and is computed from _relativePath, so bound
                    // views need their own notification to re-read it.
                    OnPropertyChanged("FullPath");
                    EventHelperExtensions.Raise(PathChanged, this, null, true);
                }
            }
        }

        /// <summary>
        /// This method takes the action whicih is passed in it and attaches it to the PathChanged event
        /// </summary>
        /// <param name="saveAction">The action to be taken when the path changes</param>
        public void OnRelativePathChange(Action<string> saveAction)
        {
            // Each call adds one more handler. The action gets the RelativePath current when the
            // event fires and does not use the event arguments.
            PathChanged += (s, e) => saveAction.Invoke(RelativePath);
        }

        public string FullPath
        {
            // The absolute path is rebuilt on every read from the stored relative path and the
            // current base folder.
            get => _fileUtility.GetAbsolutePath(_relativePath, _standardFolder);
            // The absolute value is turned back into a relative path against the same base folder,
            // and the result goes through the RelativePath setter so the same notifications and
            // PathChanged follow.
            set => RelativePath = _fileUtility.GetRelativePath(value, _standardFolder);
        }

        public string BrowseDescription
        {
            get => _browseDescription;
            set => SetField(ref _browseDescription, value);
        }

        public bool ReadOnly
        {
            get => _readOnly;
            set => SetField(ref _readOnly, value);
        }

        public bool ShowReadOnly
        {
            get => _showReadOnly;
            set => SetField(ref _showReadOnly, value);
        }

        public StandardFolder RelativePathBaseFolder
        {
            get => _standardFolder;
            set
            {
                // Changing the base folder keeps the relative text, so only FullPath moves.
                // PathChanged is not raised, and save actions do not run here.
                if (SetField(ref _standardFolder, value))
                {
                    OnPropertyChanged("FullPath");
                }
            }
        }

        public bool FileMustExist
        {
            get => _fileMustExist;
            set => SetField(ref _fileMustExist, value);
        }

        public bool AllowModification
        {
            get => _allowModification;
            set => SetField(ref _allowModification, value);
        }

        public event EventHandler PathChanged;

        #region IDataErrorInfo
        /// <summary>
        /// Example: with FileMustExist true and RelativePath "a.txt", the message is returned when
        /// FullPath under the base folder has no file. A blank path, or FileMustExist false,
        /// returns null. Any other column name also returns null.
        /// </summary>
        public string this[string columnName] =>
            columnName switch
            {
                "RelativePath" or "FullPath" => _fileMustExist && !string.IsNullOrWhiteSpace(RelativePath) && !File.Exists(FullPath) ? CommonResources.SpecifiedFileMustExist : null,
                _ => null,
            };

        public string Error { get; private set; }
        #endregion

        public string Filter
        {
            get => _filter;
            set => SetField(ref _filter, value);
        }
        
        public int FilterIndex
        {
            get => _filterIndex;
            set => SetField(ref _filterIndex, value);
        }
    }
}
