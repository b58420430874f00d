/*
 * Lets the user pick a folder with the Windows Forms folder browser and writes the choice back
 * into a BrowsableFolderViewModel. The dialog is seeded from the view model's path, description,
 * root folder and new-folder option. On OK the selected path and a success flag are stored; on
 * Cancel only the flag is cleared.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Tormera.Common.Gui.ViewModel;
using Tormera.Common.Properties;

namespace Tormera.Common.Commands
{
    public class BrowseForFolder : WpfUiCommandBase<BrowsableFolderViewModel>
    {
        protected override void ExecuteInternal(BrowsableFolderViewModel parameter)
        {
            ValidateParameter.IsInstanceOfType<BrowsableFolderViewModel>(() => parameter);

            // The Windows Forms folder browser needs a single-threaded apartment, so the command
            // refuses to run before any dialog is created.
            if(Thread.CurrentThread.GetApartmentState() != ApartmentState.STA)
            {
                throw new InvalidOperationException("The BrowseForFolder command can only be executed from an STA thread.");
            }
 
            using (FolderBrowserDialog browseDialog = new FolderBrowserDialog())
            {
                browseDialog.SelectedPath = parameter.FullPath;
                browseDialog.Description = parameter.BrowseDescription;
                browseDialog.RootFolder = parameter.RootFolder;
                browseDialog.ShowNewFolderButton = parameter.ShowNewFolderButton;
                DialogResult result = browseDialog.ShowDialog(); 

                // Only OK and Cancel are handled; any other result leaves both FullPath and
                // LastBrowseSuccessful as they were.
                switch (result)
                {
                    case DialogResult.OK:
                        parameter.FullPath = browseDialog.SelectedPath;
                        parameter.LastBrowseSuccessful = true;
                        break;
                    case DialogResult.Cancel:
                        parameter.LastBrowseSuccessful = false;
                        break;
                }
            }
        }

        public override string Text => Resources.BrowseForFolder_Text;

        public override string ToolTip => Resources.BrowseForFolder_ToolTip;
    }
}
