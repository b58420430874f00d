/*
 * Lists the archive folders found under a configurable root folder. The root starts from a
 * default, or from the context's "ArchiveFolder" value when a context is given, and is wrapped in
 * a folder view model resolved against the application data path. Whenever the root's FullPath
 * changes, the new path is saved back to the context and the option list is rebuilt. A subfolder
 * counts as an archive only if it directly contains a file named SystemProperties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using Tormera.Core.Util;
using Tormera.Common.Gui.ViewModel;
using log4net;
using Tormera.Common;

namespace Tormera.Common.Gui
{
    public class ArchiveAndRestoreModel : NotifyPropertyChangedBase
    {
        private readonly IContext? _context;

        private readonly ILog _logger = LogManager.GetLogger(typeof(ArchiveAndRestoreModel));
        public ArchiveAndRestoreModel(IContext? context = null)
        {
            var path = CommonResources.ConfigurationArchiveFolderDefault;
            _context = context;
            if (_context != null)
            {
                path = _context.GetValue<string>("ArchiveFolder");
            }

            // The option set must exist before UpdateAvailableArchiveList runs, because that
            // method replaces its ItemsSource. It starts with no items.
            AvailableArchives = new OptionSet<DirectoryInfo>(o => new ListOption<DirectoryInfo>(o, o.Name), Array.Empty<DirectoryInfo>());

            ArchiveFolderRoot =
                new BrowsableFolderViewModel
                    {
                        RelativePathBaseFolder = StandardFolder.ApplicationDataPath,
                        FolderMustExist = true,
                        RelativePath = path
                    };
            // The handler is subscribed before the first list build, so later path edits keep the
            // list and the saved setting in step.
            ArchiveFolderRoot.PropertyChanged += HandleArchiveFolderPropertyChange;
            UpdateAvailableArchiveList();
        }

        private void HandleArchiveFolderPropertyChange(object? sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "FullPath")
            {
                if (_context != null)
                {
                    // The resolved FullPath is saved, not the relative path that was given to the
                    // view model.
                    _context.SetValue("ArchiveFolder", ArchiveFolderRoot.FullPath);
                    _logger.DebugFormat("Updated archive folder setting of {0} saved to context object.", ArchiveFolderRoot.FullPath);
                }
                UpdateAvailableArchiveList();
            }
        }

        public BrowsableFolderViewModel ArchiveFolderRoot { get; }

        private void UpdateAvailableArchiveList()
        {
            const string targetFileName = "SystemProperties";
            var folderList = new List<DirectoryInfo>();
            // A missing root logs a warning and leaves an empty list, which clears any options
            // shown earlier.
            if (Directory.Exists(ArchiveFolderRoot.FullPath))
            {
                _logger.DebugFormat("Attempting to retrieve available archives from {0}", ArchiveFolderRoot.FullPath);

                foreach (var folder in Directory.EnumerateDirectories(ArchiveFolderRoot.FullPath))
                {
                    var folderInfo = new DirectoryInfo(folder);
                    // The pattern has no wildcard, so GetFiles returns at most the one file with
                    // that exact name.
                    if ( folderInfo.GetFiles(targetFileName).Length == 1) folderList.Add(folderInfo);
                }
            }
            else
            {
                _logger.WarnFormat("The archive root folder {0} does not exist.", ArchiveFolderRoot.FullPath);
            }
            AvailableArchives.ItemsSource = AvailableArchives.BuildOptionListFrom(folderList);
        }

        public OptionSet<DirectoryInfo> AvailableArchives { get; }
    }
}
