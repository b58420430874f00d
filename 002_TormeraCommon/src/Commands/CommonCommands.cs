/*
 * Holds one shared instance of each common UI command, created during the type's static
 * initialization. Commands with dependencies are resolved through ObjectFactory, while
 * dependency-free ones are constructed directly. Because the fields are readonly and static, every
 * caller binds to the same command objects and any state they keep.
 */
using Tormera.Common.Conditions;
using Tormera.Common.Gui.ViewModel;
using Tormera.Core.ExceptionHandling;
using Tormera.Common.Help;

namespace Tormera.Common.Commands
{
    public static class CommonCommands
    {
        public static readonly OpenFolderInExplorerCommand OpenFolderInExplorer = ObjectFactory.GetInstance<OpenFolderInExplorerCommand>();
        /// <summary>
        /// Resolving this command captures the data root folder in its constructor, so the shared
        /// instance remembers the root current at this moment.
        /// </summary>
        public static readonly ChangeRootDataFolderCommand ChangeRootDataFolder = ObjectFactory.GetInstance<ChangeRootDataFolderCommand>();
        public static readonly ShowLicenseInformationCommand ShowLicenseInformation = new ShowLicenseInformationCommand();
        public static readonly OpenUrlCommand OpenUrl = ObjectFactory.GetInstance<OpenUrlCommand>();
        public static readonly ShowCustomQueryCommand ShowCustomQuery = ObjectFactory.GetInstance<ShowCustomQueryCommand>();
        public static readonly CreateSettingArchive CreateSettingArchive = ObjectFactory.GetInstance<CreateSettingArchive>();
        public static readonly RestoreSettingArchive RestoreSettingArchive = ObjectFactory.GetInstance<RestoreSettingArchive>();
        public static readonly BrowseForFolder BrowseForFolder = new BrowseForFolder();
        /// <summary>
        /// The help dependency is fetched with TryGetInstance, unlike the GetInstance resolutions
        /// above.
        /// </summary>
        public static readonly ShowContextHelpCommand ShowContextHelp = new ShowContextHelpCommand(ObjectFactory.TryGetInstance<IApplicationHelp>());
        public static readonly OpenAssociatedFileCommand OpenAssociatedFile = new OpenAssociatedFileCommand();
        public static readonly TokenBasedCancelCommand CancelCurrentOperation = new TokenBasedCancelCommand();
    }
}
