/*
 * Shows the Win32 save-file dialog, configured from a SaveFileViewModel, and writes the outcome
 * back into that view model.
 */
using System.IO;
using Microsoft.Win32;
using Tormera.Common.WPF.ViewModel;
using Tormera.Core;

namespace Tormera.Common.WPF.Commands
{
    public class ShowFileSaveDialog : Common.Commands.WpfCommandBase<SaveFileViewModel>, IShowFileSaveDialog
	{
        protected override void ExecuteInternal(SaveFileViewModel parameter)
        {
            ValidateParameter.IsInstanceOfType(() => parameter);

            // The dialog opens in the folder of FullPath. When GetDirectoryName returns null, as
            // for a root or null path, the empty string is used instead.
            var saveDialog = new SaveFileDialog
            {
                Title = parameter.Title,
                CheckFileExists = parameter.CheckFileExists,
                CreatePrompt = parameter.CreatePrompt,
                DefaultExt = parameter.DefaultExt,
                OverwritePrompt = parameter.OverwritePrompt,
                FileName = parameter.FullPath,
                InitialDirectory = Path.GetDirectoryName(parameter.FullPath) ?? string.Empty,
                ValidateNames = true,
                Filter = parameter.Filter,
                FilterIndex = parameter.FilterIndex
            };

            bool? dialogResult = saveDialog.ShowDialog();
            // FullPath is replaced only when the user confirms, while Result always receives the
            // dialog's raw return value.
            if (dialogResult.HasValue && dialogResult.Value)
            {
                parameter.FullPath = saveDialog.FileName;
            }
            parameter.Result = dialogResult;
        }
    }
}
