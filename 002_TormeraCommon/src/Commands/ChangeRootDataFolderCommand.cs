/*
 * Moves the application data root folder to the folder chosen in a settings view model. The
 * current root is captured once at construction and compared with the view model's path to enable
 * the command. On execution the user confirms the change; declining reverts the view model.
 * Accepting reconfigures the folder lookup, optionally runs the command-line tool elevated to
 * migrate settings from the old folder, and notifies every registered IDataFolderChangeProcessor.
 * The captured root is then updated to the new folder.
 */
using System;
using System.Windows.Forms;
using Tormera.Common.Gui;
using Tormera.Common.Gui.ViewModel;
using Tormera.Common.Properties;
using Tormera.Core.IO;
using Tormera.Core.IO.Arguments;
using System.Linq;

namespace Tormera.Common.Commands
{
    public class ChangeRootDataFolderCommand : WpfUiCommandBase<SystemUnitSettingsViewModel>
    {
        private readonly IStandardFolderLookup _folderLookup;
        private readonly ICustomButtonQuery _customQuery;
        private readonly IProcessRunner _processRunner;
        /// <summary>
        /// Collapsed form of the data root as this command last knew it. It is set at construction
        /// and replaced only after a confirmed change.
        /// </summary>
        private DirectoryPath _originalDirectory;

        public ChangeRootDataFolderCommand(IStandardFolderLookup folderLookup, ICustomButtonQuery customQuery, IProcessRunner processRunner)
        {
            _folderLookup = folderLookup;
            _originalDirectory = new DirectoryPath(_folderLookup.GetStandardFolderPath(StandardFolder.ApplicationDataPath)).Collapse();
            _customQuery = customQuery;
            _processRunner = processRunner;
        }

        protected override bool CanExecuteInternal(SystemUnitSettingsViewModel parameter)
        {
            if (parameter == null) return false;

            // Both paths are collapsed before comparing, so differently written forms of the same
            // folder compare equal. The ordinal comparison is case-sensitive, so a change of
            // letter case alone enables the command.
            var newDirectory = new DirectoryPath(parameter.RootPath.FullPath).Collapse();
            return !string.Equals(_originalDirectory.ToString(), newDirectory.ToString(), StringComparison.Ordinal);
        }

        protected override void ExecuteInternal(SystemUnitSettingsViewModel parameter)
        {
            var newDirectory = new DirectoryPath(parameter.RootPath.FullPath).Collapse();
            // Executing with an unchanged folder does nothing and shows no prompt.
            if (_originalDirectory == newDirectory) return;

            var shouldReplace = false;
            if (_customQuery.Show(
                Resources.DataRootChangeWarning,
                Resources.DataRootChangeCaption,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                 shouldReplace = true;
            }
            else
            {
                // Declining puts the old folder back into the view model, which also makes
                // CanExecuteInternal false again.
                parameter.RootPath.FullPath = _originalDirectory.FullPath;
            }

            if(shouldReplace)
            {
                // The lookup for ApplicationDataPath must be configurable. If it is not, an
                // exception is thrown before anything has been changed.
                var configurableFolderLookup = _folderLookup.GetValue(StandardFolder.ApplicationDataPath) as IConfigurableFolderLookup;
                if (configurableFolderLookup == null)
                    throw new InvalidOperationException(
                        "The ApplicationDataPath folder lookup does not implement the IConfigurableFolderLookup interface.");

                configurableFolderLookup.SetPath(newDirectory.FullPath);

                if (_customQuery.Show(
                    Resources.CopyConfigurationMessage,
                    Resources.CopyConfigurationCaption,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    // Builds the arguments migrate-settings-from followed by the quoted old folder
                    // path. The tool is started from the application assembly folder, silent and
                    // elevated, and this thread blocks until it exits.
                    var arguments = new ProcessArgumentBuilder();
                    arguments.Append(new TextArgument("migrate-settings-from"));
                    arguments.Append(new QuotedArgument(new TextArgument(_originalDirectory.FullPath)));
                    var processSettings = new ProcessSettings() { Silent = true, RequiresElevation = true, Arguments = arguments };
                    var commandLineExePath = new FilePath("TormeraCommandLine.exe").MakeAbsolute(new DirectoryPath(_folderLookup.GetStandardFolderPath(StandardFolder.ApplicationAssemblyPath)));
                    var process = _processRunner.Start(commandLineExePath, processSettings);
                    process.WaitForExit();
                }

                // Each processor receives the old and new full paths; this runs whether or not
                // settings were migrated.
                var updatePaths = ObjectFactory.GetAllInstances<IDataFolderChangeProcessor>().ToList();
                foreach (var pathSetter in updatePaths)
                {
                    pathSetter.ChangeDataFolder(_originalDirectory.FullPath, newDirectory.FullPath);
                }
                // From here on the new folder counts as the original, so a later change migrates
                // from it.
                _originalDirectory = newDirectory;
            }
        }

        public override string Text => Resources.UpdateRootDataFolder;

        public override string ToolTip => Resources.UpdateRootDataFolder_Tooltip;
    }
}
