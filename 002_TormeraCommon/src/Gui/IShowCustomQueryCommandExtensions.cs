/*
 * Shows a message box through an IShowCustomQueryCommand: each overload builds a
 * CustomQueryViewModel from caption, message, icon and buttons, executes the command with it,
 * blocks until execution completes, then reads the answer back from the view model's Result. One
 * overload takes Windows Forms types, the other WPF types.
 */
using System;
using System.Windows.Forms;
using System.Windows;
using Tormera.Common.Commands;
using Tormera.Common.Gui.ViewModel;

namespace Tormera.Common.Gui
{
    public static class IShowCustomQueryCommandExtensions
    {
        [Obsolete("For WPF applications, use the alternate overload with MessageBoxButton and MessageBoxImage parameters.")]
        public static DialogResult ShowMessageBox(this IShowCustomQueryCommand showCustomQuery,
            string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            var viewModel = new CustomQueryViewModel
            {
                Caption = caption,
                Message = message,
                ImageSource = icon.ToImageSource()
            };
            viewModel.UpdateButtonList(buttons.ToButtonViewModelList());

            showCustomQuery.Execute(viewModel);
            // TimeSpan.MaxValue gives no practical time limit, so the calling thread stays blocked
            // until the query finishes.
            showCustomQuery.WaitForExecutionToComplete(TimeSpan.MaxValue);

            // When Result is null, GetValueOrDefault returns DialogResult.None.
            return ((DialogResult?)viewModel.Result).GetValueOrDefault();
        }

        public static MessageBoxResult ShowMessageBox(this IShowCustomQueryCommand showCustomQuery,
            string message, string caption, MessageBoxButton buttons, MessageBoxImage icon)
        {
            var viewModel = new CustomQueryViewModel
            {
                Caption = caption,
                Message = message,
                ImageSource = icon.ToImageSource()
            };
            viewModel.UpdateButtonList(buttons.ToButtonViewModelList());

            showCustomQuery.Execute(viewModel);
            showCustomQuery.WaitForExecutionToComplete(TimeSpan.MaxValue);

            // When Result is null, this returns MessageBoxResult.None.
            return ((MessageBoxResult?)viewModel.Result).GetValueOrDefault();
        }
    }
}
