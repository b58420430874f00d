/*
 * Creates a new settings archive folder and fills it through the archive manager. The folder name
 * comes from a localized format with the current time and is made absolute against the application
 * data path. A second time-based suffix is added if that folder already exists. A successful
 * archive is added to the view model's list of available archives. Every failure path ends in an
 * error message box.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows;
using Tormera.Common.Gui;
using Tormera.Common.Gui.ViewModel;
using Tormera.Common.Properties;
using Tormera.Core.ExceptionHandling;
using log4net;

namespace Tormera.Common.Commands
{
    public class CreateSettingArchive : WpfUiCommandBase< ArchiveAndRestoreModel>
    {
        private readonly IArchiveManager _archiveManager;
        private readonly IShowCustomQueryCommand _showQueryUsing;
        private readonly ILog _logger = LogManager.GetLogger(typeof(CreateSettingArchive));

        public CreateSettingArchive(IArchiveManager archiveManager, IShowCustomQueryCommand showQueryUsing)
        {
            _archiveManager = archiveManager;
            _showQueryUsing = showQueryUsing;
        }

        protected override void ExecuteInternal(ArchiveAndRestoreModel archiveviewModel)
        {
            bool success = false;
            try
            {
                // The name is formatted with DateTime.Now under ArchiveFolderRoot, then resolved
                // to an absolute path relative to ApplicationDataPath.
                string potentialName = Path.Combine(archiveviewModel.ArchiveFolderRoot.FullPath, string.Format(CultureInfo.CurrentCulture, Resources.CreateSettingArchive_SettingArchiveName, DateTime.Now));
                potentialName = new FileUtility(null).GetAbsolutePath(potentialName, StandardFolder.ApplicationDataPath);

                // On a name collision the path gets a further time-based extension. That extended
                // name is not checked again before being created.
                if (Directory.Exists(potentialName))
                {
                    potentialName = string.Format(CultureInfo.CurrentCulture, Resources.CreateSettingArchive_SettingArchiveTimeExtension, potentialName, DateTime.Now);
                }

                Directory.CreateDirectory(potentialName);

                ArchiveContext archiveContext = new ArchiveContext(potentialName);
                // The context must be set on the shared archive manager before Archive is called,
                // because Archive works on CurrentContext.
                _archiveManager.CurrentContext = archiveContext;
                success = _archiveManager.Archive();

                if (success)
                {
                    archiveviewModel.AvailableArchives.AddOption(new DirectoryInfo(potentialName));
                }
            }
            catch(PathTooLongException)
            {
            }
            catch (Exception exception)
            {
                // Other exceptions are logged and submitted. A PathTooLongException is caught
                // without logging, but still leaves success false.
                _logger.Error("Exception in archive creation.", exception);
                exception.SilentlySubmitException();
            }

            // Reached after a false return from Archive or any caught exception, so the user
            // always sees the failure.
            if (!success)
            {
                _showQueryUsing.ShowMessageBox(Resources.ProblemCreatingArchive, Resources.ProblemCreatingArchiveCaption, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        public override string Text => Resources.CreateSettingArchive_Text;

        public override string ToolTip => Resources.CreateSettingArchive_ToolTip;
    }
}
