/*
 * Shows a custom query dialog for a view model on the UI thread. It rewires each button to store
 * its command parameter as the Result and close the dialog, and keeps the command registered as
 * executing until the dialog closes.
 */
using System.Diagnostics;
using Tormera.Common.Gui;
using Tormera.Common.Gui.View;
using Tormera.Common.Gui.ViewModel;
using Tormera.Common.Registration;
using System;

namespace Tormera.Common.Commands

{
    public class ShowCustomQueryCommand : WpfCommandBase<CustomQueryViewModel>, IShowCustomQueryCommand
    {
        private readonly IDialogService _dialogService;

        public ShowCustomQueryCommand(IDialogService dialogService)
        {
            _dialogService = dialogService;
        }

        protected override void ExecuteInternal(CustomQueryViewModel parameter)
        {
            RegisterExecutionStarted();

            WpfHelper.TriggerOnUiThread(() =>
            {
                var guiView = _dialogService.GetDialogFor(parameter) as CustomQueryView;
                Debug.Assert(guiView != null, "view != null");

                // Completion is registered from Closed, so it also happens when the window is
                // closed without a button.
                EventHandler closedHandler = (s, e) => RegisterExecutionCompleted();
                foreach (var button in parameter.Buttons)
                {
                    button.Command = new WpfUiRelayCommand(
                        button.Caption, button.ToolTip,
                        (o) =>
                        {
                            parameter.Result = o;
                            guiView.Close();
                        });
                }

                // Attached before ShowDialog, which blocks until the window closes.
                guiView.Closed += closedHandler;
                guiView.ShowDialog();
            });
        }
    }
}
