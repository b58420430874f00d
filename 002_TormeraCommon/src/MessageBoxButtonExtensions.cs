/*
 * Turns a WPF button set into view models for a custom query dialog, one per button, each pairing
 * a localized caption with the MessageBoxResult it reports.
 */
using System.Collections.Generic;
using System.Windows;
using Tormera.Common.Gui.ViewModel;
using Tormera.Common.Properties;
using CustomQueryButtonViewModel = Tormera.Common.Gui.ViewModel.CustomQueryViewModel.CustomQueryButtonViewModel;

namespace Tormera.Common {
    public static class MessageBoxButtonExtensions {
        public static List<CustomQueryButtonViewModel> ToButtonViewModelList(this MessageBoxButton buttons) {
            // Built fresh on each call; a value matching no case below returns it empty.
            var messageBoxResultCommandTemplatesList = new List<CustomQueryButtonViewModel>();
            // Buttons are added in the order their names list them: OK before Cancel, Yes before
            // No.
            switch (buttons) {
                case MessageBoxButton.OK:
                    // Every entry gets null as its second argument; only caption and result differ
                    // between buttons.
                    messageBoxResultCommandTemplatesList.Add(new CustomQueryButtonViewModel(Resources.MessageBoxButton_OK_Caption, null, MessageBoxResult.OK));
                    break;
                case MessageBoxButton.OKCancel:
                    messageBoxResultCommandTemplatesList.Add(new CustomQueryButtonViewModel(Resources.MessageBoxButton_OK_Caption, null, MessageBoxResult.OK));
                    messageBoxResultCommandTemplatesList.Add(new CustomQueryButtonViewModel(Resources.MessageBoxButton_Cancel_Caption, null, MessageBoxResult.Cancel));
                    break;
                // YesNoCancel yields three entries, Yes, No and Cancel; the Cancel caption is the
                // same resource as in OKCancel.
                case MessageBoxButton.YesNoCancel:
                    messageBoxResultCommandTemplatesList.Add(new CustomQueryButtonViewModel(Resources.MessageBoxButton_Yes_Caption, null, MessageBoxResult.Yes));
                    messageBoxResultCommandTemplatesList.Add(new CustomQueryButtonViewModel(Resources.MessageBoxButton_No_Caption, null, MessageBoxResult.No));
                    messageBoxResultCommandTemplatesList.Add(new CustomQueryButtonViewModel(Resources.MessageBoxButton_Cancel_Caption, null, MessageBoxResult.Cancel));
                    break;
                case MessageBoxButton.YesNo:
                    messageBoxResultCommandTemplatesList.Add(new CustomQueryButtonViewModel(Resources.MessageBoxButton_Yes_Caption, null, MessageBoxResult.Yes));
                    messageBoxResultCommandTemplatesList.Add(new CustomQueryButtonViewModel(Resources.MessageBoxButton_No_Caption, null, MessageBoxResult.No));
                    break;
            }
            return messageBoxResultCommandTemplatesList;
        }
    }
}
