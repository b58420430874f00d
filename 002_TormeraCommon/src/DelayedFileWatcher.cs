using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using log4net;

namespace Tormera.Common
{
    /// <summary>
    ///     Wraps a FileSystemWatcher and allows delay of the processing of changes seen.
    /// </summary>
    public sealed class DelayedFileWatcher : IDisposable
    {
        /// <summary>
        ///     The default delay amount.
        /// </summary>
        private const int DefaultWatchDelaySeconds = 0;

        // Logger.
        private readonly ILog _logger = LogManager.GetLogger(typeof(DelayedFileWatcher));

        // The path that we are watching.
        private readonly string _watchedPath;

        // Dictionary of pending timed triggers.
        private readonly Dictionary<string, TimeBasedTrigger> _pendingTriggers = new Dictionary<string, TimeBasedTrigger>();

        // Track containing folder in case it comes and goes.
        private FileSystemWatcher _parentFolderWatcher;

        // The watcher that we use.
        private FileSystemWatcher _watcher;

        // Disposed flag.
        private bool _disposed;

        /// <summary>
        ///     Initializes a new instance of the DelayedFileWatcher class.
        /// </summary>
        /// <param name="path">The path to watch.</param>
        /// <param name="delay">The delay to wait.</param>
        public DelayedFileWatcher(string path, int delay = DefaultWatchDelaySeconds)
        {
            _watchedPath = path;

            // The watched path is a file path or a folder path ending in a separator. For
            // C:\data\in.txt the folder is C:\data and the main watcher filters on in.txt. For
            // C:\data\ the folder is C:\data and the filter becomes *.*.
            var folder = Path.GetDirectoryName(_watchedPath);

            // This runs outside the try below, so a folder the watcher cannot open makes the
            // constructor throw.
            CreateMainWatcher(folder);

            //// Watch for the destruction and recreation of the watched folder.
            try
            {
                // For C:\data the containing folder is C:\ and the parent watcher filters on data.
                // A root folder has no parent, so nothing tracks its removal.
                var containingFolder = Path.GetDirectoryName(folder);
                if (!string.IsNullOrEmpty(containingFolder))
                {
                    _logger.DebugFormat("Creating parent folder watcher for {0}", containingFolder);
                    // Only events whose name matches the watched folder reach the handlers below.
                    _parentFolderWatcher = new FileSystemWatcher(containingFolder, Path.GetFileName(folder))
                                               {
                                                   IncludeSubdirectories = false
                                               };

                    _parentFolderWatcher.Deleted += ParentFolderWatcherDeleted;
                    _parentFolderWatcher.Created += ParentFolderWatcherCreated;
                    _parentFolderWatcher.Renamed += ParentFolderWatcherRenamed;
                    _parentFolderWatcher.Error += ParentFolderWatcherError;
                    _parentFolderWatcher.EnableRaisingEvents = true;
                }
            }
            catch (ArgumentException x)
            {
                //// This can happen if we try watch an invalid folder for some unknown reason,
                //// we'll catch it so that we can still watch something else (and wait for the folder to exit).
                _logger.Debug(DelayedFileWatcherResources.ArgumentExceptionWhenObtainingParentFolder, x);
            }

            // Delay is in seconds and is read each time a trigger is created.
            Delay = delay;
        }

        /// <summary>
        ///     Raised when a watched file is added, changed or renamed.
        /// </summary>
        public event EventHandler<FileSystemEventArgs> WatchedFileChanged;

        /// <summary>
        ///     Gets the path being watched.
        /// </summary>
        public string WatchedPath
        {
            get { return _watchedPath; }
        }

        /// <summary>
        ///     Gets the delay.
        /// </summary>
        public int Delay { get; private set; }

        /// <summary>
        ///     Gets or sets the NotifyFilter of the underlying watcher.
        /// </summary>
        public NotifyFilters NotifyFilter
        {
            get
            {
                // These go to the current main watcher, which is null while the watched folder is
                // gone.
                return _watcher.NotifyFilter;
            }

            set
            {
                // CreateMainWatcher resets the filter whenever it rebuilds the watcher, so a value
                // set here lasts only until the next rebuild.
                _watcher.NotifyFilter = value;
            }
        }

        /// <summary>
        ///     Gets or sets a value that determines whether the DelayedFileWatcher is listening for events.
        /// </summary>
        public bool EnableRaisingEvents
        {
            get
            {
                // While the watched folder is gone there is no main watcher, so nothing is raised.
                return _watcher != null && _watcher.EnableRaisingEvents;
            }

            set
            {
                if (_watcher != null)
                {
                    _watcher.EnableRaisingEvents = value;
                }
            }
        }

        /// <summary>
        ///     Processes existing files in the watched folder.
        /// </summary>
        public void ProcessExistingFiles()
        {
            // The lock keeps these triggers from interleaving with watcher events and firing
            // triggers.
            lock (_pendingTriggers)
            {
                _logger.InfoFormat(CultureInfo.CurrentCulture, DelayedFileWatcherResources.ProcessingExistingFiles, _watchedPath);
                var di = new DirectoryInfo(Path.GetDirectoryName(_watchedPath));

                // Only the files matching the watched file name are queued, or every file when a
                // folder is watched. Each is queued as a Changed event due after Delay.
                var fileName = Path.GetFileName(_watchedPath);
                var fileInfos = string.IsNullOrEmpty(fileName) ? di.GetFiles() : di.GetFiles(fileName);
                foreach (var fileInfo in fileInfos)
                {
                    _logger.InfoFormat(CultureInfo.CurrentCulture, DelayedFileWatcherResources.AddedFile, fileInfo.FullName);
                    AddNewTrigger(new FileSystemEventArgs(WatcherChangeTypes.Changed, fileInfo.DirectoryName, fileInfo.Name));
                }
            }
        }

        private void CreateMainWatcher(string pathToWatch)
        {
            var fileName = Path.GetFileName(_watchedPath);
            // A path ending in a separator has no file name, so the whole folder is watched.
            if (string.IsNullOrEmpty(fileName))
            {
                fileName = "*.*";
            }

            _logger.DebugFormat("Creating main folder watcher for folder {0}, file {1}", pathToWatch, fileName);
            _watcher = new FileSystemWatcher(pathToWatch, fileName);

            _watcher.Changed += WatcherChanged;
            _watcher.Renamed += WatcherRenamed;
            _watcher.Created += WatcherCreated;
            _watcher.Deleted += WatcherDeleted;
            _watcher.Error += WatcherError;
            _watcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite;

            _watcher.IncludeSubdirectories = false;
            // Raising starts only once the handlers and filters are in place.
            _watcher.EnableRaisingEvents = true;
        }

        private void ParentFolderWatcherRenamed(object sender, RenamedEventArgs e)
        {
            // The parent watcher filters on the folder name, so a rename either produces that name
            // or takes it away. Full paths are compared case-insensitively to tell which.
            if (string.Equals(Path.GetFullPath(e.FullPath), Path.GetFullPath(Path.GetDirectoryName(_watchedPath)), StringComparison.OrdinalIgnoreCase))
            {
                _logger.Debug(DelayedFileWatcherResources.WatchedFolderCreatedByRename);
                DisconnectMainWatcher();
                CreateMainWatcher(Path.GetDirectoryName(_watchedPath));
            }
            else
            {
                _logger.Debug(DelayedFileWatcherResources.WatchedFolderDeletedByRename);
                DisconnectMainWatcher();
            }
        }

        private void ParentFolderWatcherError(object sender, ErrorEventArgs e)
        {
            var exception = e.GetException();
            var warning = string.Format(CultureInfo.InvariantCulture, DelayedFileWatcherResources.ExceptionFromParentFolderWatcher, e);
            // Parent watcher errors are only logged, and the parent watcher is not rebuilt.
            _logger.Debug(warning, exception);
        }

        /// <summary>
        ///     Hand watched folders being created.
        /// </summary>
        /// <param name="sender">Event Sender.</param>
        /// <param name="e">Event Args.</param>
        private void ParentFolderWatcherCreated(object sender, FileSystemEventArgs e)
        {
            _logger.Debug(DelayedFileWatcherResources.WatchedFolderCreated);
            DisconnectMainWatcher();
            CreateMainWatcher(Path.GetDirectoryName(_watchedPath));
        }

        /// <summary>
        ///     Handle watched folders being deleted.
        /// </summary>
        /// <param name="sender">Event Sender.</param>
        /// <param name="e">Event Args.</param>
        private void ParentFolderWatcherDeleted(object sender, FileSystemEventArgs e)
        {
            _logger.Debug(DelayedFileWatcherResources.WatchedFolderDeleted);
            DisconnectMainWatcher();
        }

        private void DisconnectMainWatcher()
        {
            if (_watcher != null)
            {
                var oldWatcher = _watcher;
                // The field is cleared first, so later calls see no main watcher while this one is
                // torn down.
                _watcher = null;

                // Events stop before the handlers are detached and the watcher disposed.
                oldWatcher.EnableRaisingEvents = false;
                oldWatcher.Error -= WatcherError;
                oldWatcher.Changed -= WatcherChanged;
                oldWatcher.Renamed -= WatcherRenamed;
                oldWatcher.Created -= WatcherCreated;
                oldWatcher.Deleted -= WatcherDeleted;

                oldWatcher.Dispose();
            }
        }

        /// <summary>
        ///     Update file details for the specified FileSystemEventArgs.
        /// </summary>
        /// <param name="e">A FileSystemEventArgs.</param>
        private void UpdateFileDetails(FileSystemEventArgs e)
        {
            // Replacing the trigger restarts the delay, so a burst of changes to one file yields a
            // single event Delay seconds after the last change.
            lock (_pendingTriggers)
            {
                //// It always the same path being updated, so if there is an existing trigger for it
                //// remove it will be replaced with the new one.
                RemoveExistingTrigger(e.FullPath);
                AddNewTrigger(e);
            }
        }

        private void AddNewTrigger(FileSystemEventArgs e)
        {
            // With Delay 10, an event seen now is due 10 seconds from now in UTC. With Delay 0 it
            // is due at once.
            var trigger = new TimeBasedTrigger(DateTime.UtcNow.AddSeconds(Delay), e);
            trigger.Triggered += HandleDelayedTrigger;
            // At most one pending trigger exists per full path, because the indexer overwrites an
            // entry for the same path.
            _pendingTriggers[e.FullPath] = trigger;
        }

        private void RemoveExistingTrigger(string path)
        {
            // Unsubscribing means a superseded trigger no longer calls back into this class.
            if (_pendingTriggers.ContainsKey(path))
            {
                _pendingTriggers[path].Triggered -= HandleDelayedTrigger;
                _pendingTriggers.Remove(path);
            }
        }

        /// <summary>
        ///     Event handler for handling a trigger at the correct time.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The trigger event args.</param>
        private void HandleDelayedTrigger(object sender, EventArgs e)
        {
            _logger.Debug("Delayed trigger hit");
            lock (_pendingTriggers)
            {
                // Only triggers carrying FileSystemEventArgs are acted on.
                var fileSystemEventArgs = e as FileSystemEventArgs;
                if (fileSystemEventArgs != null)
                {
                    _logger.DebugFormat("Handing trigger for {0}", fileSystemEventArgs.FullPath);
                    // A path that was deleted, renamed away or cleared by Dispose no longer has an
                    // entry and is skipped.
                    if (_pendingTriggers.ContainsKey(fileSystemEventArgs.FullPath))
                    {
                        RemoveExistingTrigger(fileSystemEventArgs.FullPath);

                        // A file still in use is requeued with a fresh delay. There is no retry
                        // limit: it is retried until the check reports the file free or the entry
                        // is removed.
                        if (new FileUtility(null).FileInUse(fileSystemEventArgs.FullPath))
                        {
                            //// We don't want to give up, so put it back onto the queue to be tried again in a bit.
                            AddNewTrigger(fileSystemEventArgs);
                        }
                        else
                        {
                            try
                            {
                                // WatchedFileChanged subscribers run while the lock is held, so
                                // new watcher events wait until they return.
                                OnWatchedFileChanged(fileSystemEventArgs);
                            }
                            catch (Exception x)
                            {
                                _logger.Error("Exception generated when processing WatchedFileChange", x);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        ///     Raises the WatchedFileChanged event.
        /// </summary>
        /// <param name="e">The FileSystemEventArgs.</param>
        private void OnWatchedFileChanged(FileSystemEventArgs e)
        {
            if (WatchedFileChanged != null)
            {
                try
                {
                    _logger.DebugFormat("Raising WatchedFileChanged event for {0}.", e.FullPath);

                    // Subscriber exceptions are logged here and never reach the trigger.
                    WatchedFileChanged(this, e);
                }
                catch (Exception x)
                {
                    _logger.Error("Caught exception from WatchedFileChanged processing.", x);
                }
            }
        }

        /// <summary>
        ///     Dispose method.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // Repeated calls do nothing further.
            if (!_disposed)
            {
                // From the finalizer only the flag is set, and the watchers are left to their own
                // finalization.
                if (disposing)
                {
                    // Dispose managed resources.
                    if (_parentFolderWatcher != null)
                    {
                        _parentFolderWatcher.EnableRaisingEvents = false;
                        _parentFolderWatcher.Dispose();
                        _parentFolderWatcher = null;
                    }

                    if (_watcher != null)
                    {
                        _watcher.EnableRaisingEvents = false;
                        _watcher.Dispose();
                        _watcher = null;
                    }

                    //// Clear any events.
                    lock (_pendingTriggers)
                    {
                        var keys = new string[_pendingTriggers.Count];
                        // Keys are copied first because RemoveExistingTrigger changes the dictionary,
                        // which cannot be modified while it is being enumerated.
                        _pendingTriggers.Keys.CopyTo(keys, 0);
                        foreach (var key in keys)
                        {
                            RemoveExistingTrigger(key);
                        }
                    }
                }
            }

            _disposed = true;
        }

        /// <summary>
        ///     Finalizer.
        /// </summary>
        ~DelayedFileWatcher()
        {
            Dispose(false);
        }

        private void WatcherError(object sender, ErrorEventArgs e)
        {
            var exception = e.GetException();
            var warning = string.Format(CultureInfo.InvariantCulture, DelayedFileWatcherResources.ErrorFromMainWatcher, e);
            _logger.Debug(warning, exception);

            // The main watcher is dropped at once and is rebuilt after five seconds by the trigger
            // below.
            DisconnectMainWatcher();

            //// We need to delay attempting to re-create the FileSystemWatcher, so that the folder can be recreate,
            //// otherwise we hit another Win32 ERROR_FILE_NOT_FOUND.
            var restartWatcherTrigger = new TimeBasedTrigger(DateTime.UtcNow.AddSeconds(5));
            restartWatcherTrigger.Triggered += RestartMainWatcher;
        }

        private void RestartMainWatcher(object sender, EventArgs e)
        {
            _logger.Debug("Main watcher restart triggered.");
            var trigger = sender as TimeBasedTrigger;
            if (trigger != null)
            {
                // Each restart trigger is used once.
                trigger.Triggered -= RestartMainWatcher;

                // The parent folder handlers may have created a watcher meanwhile, and it is
                // dropped before a fresh one is made.
                DisconnectMainWatcher();

                try
                {
                    CreateMainWatcher(Path.GetDirectoryName(_watchedPath));
                    // Changes made while no watcher ran were missed, so every file present is
                    // queued again.
                    ProcessExistingFiles();
                }
                catch (Exception x)
                {
                    _logger.Debug("Main watcher cannot be restarted yet. Will try again shortly.", x);
                    // Failures keep rescheduling every five seconds, with no limit.
                    var restartWatcherTrigger = new TimeBasedTrigger(DateTime.UtcNow.AddSeconds(5));
                    restartWatcherTrigger.Triggered += RestartMainWatcher;
                }
            }
        }

        /// <summary>
        ///     Watcher triggered events for file changes.
        /// </summary>
        /// <param name="sender">Event Sender.</param>
        /// <param name="e">Event Args.</param>
        private void WatcherChanged(object sender, FileSystemEventArgs e)
        {
            _logger.DebugFormat(DelayedFileWatcherResources.SawChangeInFile, e.FullPath, e.ChangeType);
            UpdateFileDetails(e);
        }

        /// <summary>
        ///     Watcher triggered events for a file being renamed.
        /// </summary>
        /// <param name="sender">Event Sender.</param>
        /// <param name="e">Event Args.</param>
        private void WatcherRenamed(object sender, RenamedEventArgs e)
        {
            try
            {
                _logger.DebugFormat(DelayedFileWatcherResources.SawFileRenamed, e.OldFullPath, e.FullPath);

                // The pending trigger for the old name is dropped and one for the new name is
                // queued, since the renamed args carry the new full path.
                lock (_pendingTriggers)
                {
                    RemoveExistingTrigger(e.OldFullPath);
                }

                UpdateFileDetails(e);
            }
            catch (Exception x)
            {
                _logger.Error(DelayedFileWatcherResources.CaughtExceptionDuringRename, x);
                // The exception is logged, then rethrown unchanged.
                throw;
            }
        }

        /// <summary>
        ///     Watcher triggered events for a file being created.
        /// </summary>
        /// <param name="sender">Event Sender.</param>
        /// <param name="e">Event Args.</param>
        private void WatcherCreated(object sender, FileSystemEventArgs e)
        {
            try
            {
                _logger.DebugFormat(DelayedFileWatcherResources.SawFileCreated, e.FullPath);
                UpdateFileDetails(e);
            }
            catch (Exception x)
            {
                _logger.Error(DelayedFileWatcherResources.CaughtExceptionInCreated, x);
                throw;
            }
        }

        /// <summary>
        ///     Watcher triggered events for a file being deleted.
        /// </summary>
        /// <param name="sender">Event Sender.</param>
        /// <param name="e">Event Args.</param>
        private void WatcherDeleted(object sender, FileSystemEventArgs e)
        {
            try
            {
                _logger.DebugFormat(DelayedFileWatcherResources.SawFileDeleted, e.FullPath);

                lock (_pendingTriggers)
                {
                    // A deletion only cancels a pending trigger for the path. It raises no
                    // WatchedFileChanged event.
                    RemoveExistingTrigger(e.FullPath);
                }
            }
            catch (Exception x)
            {
                _logger.Error(DelayedFileWatcherResources.CaughtExceptionInDeleted, x);
                throw;
            }
        }
    }
}
