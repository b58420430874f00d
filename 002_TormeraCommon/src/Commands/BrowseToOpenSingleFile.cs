/*
 * Shows an open-file dialog that allows exactly one existing file and copies the chosen path into
 * a BrowsableFileViewModel. The dialog takes its filter, filter index and read-only options from
 * the view model. It starts at the current file when one is set, and the view model changes only
 * when the user confirms.
 */
using System.Windows.Forms;
using Tormera.Common.Gui.ViewModel;
using Tormera.Common.Properties;

namespace Tormera.Common.Commands
{
    public class BrowseToOpenSingleFile : WpfUiCommandBase<BrowsableFileViewModel>
    {
        protected override void ExecuteInternal(BrowsableFileViewModel parameter)
        {
            ValidateParameter.IsInstanceOfType<BrowsableFileViewModel>(() => parameter);

            // CheckFileExists and CheckPathExists make the dialog reject names that do not exist,
            // so the path returned on OK refers to an existing file.
            using (OpenFileDialog openFile = new OpenFileDialog
                                             {
                                                 CheckFileExists = true,
                                                 CheckPathExists = true,
                                                 ShowReadOnly = parameter.ShowReadOnly,
                                                 ReadOnlyChecked = parameter.ReadOnly,
                                                 ValidateNames = true,
                                                 Multiselect = false,
                                                 Filter = parameter.Filter,
                                                 FilterIndex = parameter.FilterIndex
                                             })
            {
                // The dialog is seeded from FullPath only when RelativePath is non-empty;
                // otherwise it opens with no preselected file.
                if(!string.IsNullOrEmpty(parameter.RelativePath))
                {
                    openFile.FileName = parameter.FullPath;
                }

                DialogResult results = openFile.ShowDialog();
                // Cancelling leaves FullPath untouched.
                if (results == DialogResult.OK)
                {
                    parameter.FullPath = openFile.FileName;
                }
            }
        }

        public override string Text => Resources.BrowseToOpenSingleFile_Text;

        public override string ToolTip => Resources.BrowseToOpenSingleFile_ToolTip;
    }
}
