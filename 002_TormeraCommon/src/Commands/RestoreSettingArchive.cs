/*
 * Restores a selected settings archive by running TormeraCommandLine.exe elevated with a Restore
 * verb and the archive path, after the user confirms that current data may be lost. The archive
 * notification is told before the helper starts and again once it finishes or fails, and the
 * calling thread waits for the helper to exit. Failures are logged, shown to the user and then
 * absorbed, so Execute does not throw.
 */
using System;
using System.Windows;
using Tormera.Common.Gui;
using Tormera.Core.IO;
using Tormera.Core.IO.Arguments;

namespace Tormera.Common.Commands
{
    public class RestoreSettingArchive : WpfUiCommandBase<ArchiveAndRestoreModel>
    {
        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(typeof(RestoreSettingArchive));
        private readonly IArchiveNotification _archiveNotification;
        private readonly IProcessRunner _processRunner;
        private readonly IShowCustomQueryCommand _showQueryUsing;

        public RestoreSettingArchive(IProcessRunner processRunner, IArchiveNotification archiveNotification, IShowCustomQueryCommand showQueryUsing)
        {
            _processRunner = processRunner;
            _archiveNotification = archiveNotification;
            _showQueryUsing = showQueryUsing;
        }

        protected override bool CanExecuteInternal(ArchiveAndRestoreModel parameter)
        {
            // Enabled only when an archive is selected; a null anywhere along the chain disables
            // it.
            return parameter?.AvailableArchives?.SelectedItem != null;
        }

        protected override void ExecuteInternal(ArchiveAndRestoreModel parameter)
        {
            try
            {
                var result = _showQueryUsing.ShowMessageBox(CommonResources.RestoringArchiveWillResultInLostData,
                    CommonResources.DataMayBeLost,
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Warning);

                // Any answer but Yes returns before PrepareRestore, so no restore notifications
                // are sent.
                if(result != MessageBoxResult.Yes)
                    return;

                _archiveNotification?.PrepareRestore();

                try
                {
                    string archive = parameter.AvailableArchives.SelectedValue.FullName;
                    string fullyQualifiedPath = new FileUtility().GetAbsolutePath("TormeraCommandLine.exe", StandardFolder.ApplicationAssemblyPath);

                    var arguments = new ProcessArgumentBuilder();
                    arguments.Append(new TextArgument("Restore"));
                    // The path is quoted so an archive path containing spaces reaches the helper
                    // as one argument.
                    arguments.Append(new QuotedArgument(new TextArgument(archive)));
                    var processSettings = new ProcessSettings
                    {
                        Silent = true,
                        RequiresElevation = true,
                        Arguments = arguments
                    };

                    var process = _processRunner.Start(new FilePath(fullyQualifiedPath), processSettings);
                    // Blocks until the helper exits, so RestoreComplete follows the actual end of
                    // the restore.
                    process.WaitForExit();
                }
                catch(Exception ex)
                {
                    _logger.Error("Exception in archive restoration processing.", ex);
                    // The user is told that the restore did not run (helper missing, failed to
                    // start, or elevation refused).
                    _showQueryUsing.ShowMessageBox(ex.Message, Properties.Resources.ProblemCreatingArchiveCaption, MessageBoxButton.OK, MessageBoxImage.Error);
                    // Rethrowing lets the finally block run and the outer catch log once more; the
                    // outer catch then swallows the exception.
                    throw;
                }
                finally
                {
                    // Runs on success and on failure alike, pairing every PrepareRestore with a
                    // RestoreComplete.
                    _archiveNotification?.RestoreComplete();
                }
            }
            catch(Exception ex)
            {
                _logger.Error(ex);
            }
        }

        public override string Text => Properties.Resources.RestoreSettingArchive_Text;
        public override string ToolTip => Properties.Resources.RestoreSettingArchive_ToolTip;
    }
}
