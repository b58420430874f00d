/*
 * Holds the state behind a folder picker field. It works like the file version: a relative path is
 * stored against a StandardFolder base, FullPath is derived through an IFileUtility, and path
 * changes are reported through PathChanged. Here the IFileUtility can be supplied from outside,
 * existence is checked by default, and the validation message can be replaced. RootFolder and
 * ShowNewFolderButton are dialog options only and take no part in path conversion.
 * LastBrowseSuccessful is a plain slot for the outcome of a browse.
 */
using System;
using System.ComponentModel;
using System.IO;
using Tormera.Common.Properties;

namespace Tormera.Common.Gui.ViewModel
{
    public class BrowsableFolderViewModel : NotifyPropertyChangedBase, IDataErrorInfo
    {
        private Environment.SpecialFolder _rootFolder;
        private string _browseDescription;
        private bool _showNewFolderButton;
        private StandardFolder _standardFolder;
        private bool _allowModification;
        private readonly IFileUtility _fileUtility;
        private bool _folderMustExist;
        private string _folderDoesNotExistMessage;

        /// <summary>
        /// Chains to the main constructor with a new FileUtility, so both constructors run the same
        /// defaults.
        /// </summary>
        public BrowsableFolderViewModel() : this(new FileUtility())
        {
        }

        /// <summary>
        /// Constructor which takes a IFileUtility instead of defaulting to a FileUtility instance.
        /// </summary>
        public BrowsableFolderViewModel(IFileUtility fileUtility)
        {
            // Message defaults come from resources. Both can be overwritten later through
            // BrowseDescription and FolderDoesNotExistMessage.
            _browseDescription = Resources.PleaseSelectFolder;
            _folderDoesNotExistMessage = Resources.FolderMustExist;
            _standardFolder = StandardFolder.None;
            // Stored as given, and used for every FullPath read and write.
            _fileUtility = fileUtility;
            _rootFolder = Environment.SpecialFolder.Desktop;
            // Existence checking is on from the start. Unlike the file version, no exemption for a
            // blank path exists, so an empty RelativePath is checked too.
            _folderMustExist = true;
            _allowModification = true;
        }

        /// <summary>
        /// Starts as an empty string, not null, so FullPath is first computed from an empty
        /// relative path.
        /// </summary>
        private string _relativePath = string.Empty;
        public string RelativePath
        {
            get
            {
                return _relativePath;
            }
            set
            {
                // Only a real change, shown by SetField returning true, triggers the FullPath
                // notification and PathChanged, and so the actions added by OnRelativePathChange.
                if (SetField(ref _relativePath, value))
                {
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
            // Each call subscribes one more handler. The action reads RelativePath at the moment
            // the event fires.
            PathChanged += (s, e) => saveAction.Invoke(RelativePath);
        }

        public string FullPath
        {
            get
            {
                // Recomputed on every read, so it follows both RelativePath and
                // RelativePathBaseFolder.
                return _fileUtility.GetAbsolutePath(_relativePath, _standardFolder);
                
            }
            set
            {
                // The value is reduced to a relative path, and the RelativePath setter then raises
                // the notifications and PathChanged.
                RelativePath = _fileUtility.GetRelativePath(value, _standardFolder);
            }
        }

        public string BrowseDescription
        {
            get
            {
                return _browseDescription;
            }
            set
            {
                SetField(ref _browseDescription, value);
            }
        }
        
        /// <summary>
        /// An Environment.SpecialFolder for the browse dialog, and separate from
        /// RelativePathBaseFolder. Path conversion in this class never reads it.
        /// </summary>
        public Environment.SpecialFolder RootFolder
        {
            get
            {
                return _rootFolder;
            }
            set
            {
                SetField(ref _rootFolder, value);
            }
        }

        public bool ShowNewFolderButton
        {
            get
            {
                return _showNewFolderButton;
            }
            set
            {
                SetField(ref _showNewFolderButton, value);
            }
        }

        public StandardFolder RelativePathBaseFolder
        {
            get
            {
                return _standardFolder;
            }
            set
            {
                // Changing the base keeps the relative text and so changes FullPath. Only the
                // FullPath notification follows, and PathChanged is not raised.
                if (SetField(ref _standardFolder, value))
                {
                    OnPropertyChanged("FullPath");
                }
            }
        }

        public bool FolderMustExist
        {
            get
            {
                return _folderMustExist;
            }
            set
            {
                SetField(ref _folderMustExist, value);
            }
        }

        public bool AllowModification
        {
            get
            {
                return _allowModification;
            }
            set
            {
                SetField(ref _allowModification, value);
            }
        }

        public event EventHandler PathChanged;

        #region IDataErrorInfo
        public string this[string columnName]
        {
            get
            {
                switch (columnName)
                {
                    case "RelativePath":
                    case "FullPath":
                        {
                            // Returns the current FolderDoesNotExistMessage when checking is on
                            // and Directory.Exists reports false for the computed full path.
                            // Otherwise it returns null. Other column names also get null.
                            return _folderMustExist && !Directory.Exists(FullPath) ? _folderDoesNotExistMessage : null;
                        }
                    default:
                        return null;
                }
            }
        } 

        public string Error { get; private set; }
        #endregion

        /// <summary>
        /// Replacing this text changes the message that later validation returns, because the
        /// indexer reads the field each time.
        /// </summary>
        public string FolderDoesNotExistMessage
        {
            get
            {
                return _folderDoesNotExistMessage;
            }
            set
            {
                SetField(ref _folderDoesNotExistMessage, value);
            }
        }

        /// <summary>
        /// An auto-property with no change notification, so bindings are not told when it is
        /// assigned.
        /// </summary>
        public bool? LastBrowseSuccessful { get; set; }
    }
}
