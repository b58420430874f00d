/*
 * Turns a Windows Forms button set into custom-query button view models, one per button, each with
 * a CustomQuery caption resource and the DialogResult it reports.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Tormera.Common.Gui.ViewModel;
using Tormera.Common.Properties;
using CustomQueryButtonViewModel = Tormera.Common.Gui.ViewModel.CustomQueryViewModel.CustomQueryButtonViewModel;

namespace Tormera.Common {
    public static class MessageBoxButtonsExtensions {
        public static List<CustomQueryButtonViewModel> ToButtonViewModelList(this MessageBoxButtons buttons) {
            // New list per call; an undefined enum value cast from an integer matches no case and
            // comes back empty.
            var messageBoxResultCommandTemplatesList = new List<CustomQueryButtonViewModel>();
            // Entries follow the order in the enum names: OK then Cancel; Abort, Retry, Ignore;
            // Yes, No then Cancel; Retry then Cancel.
            switch (buttons) {
                case MessageBoxButtons.OK:
                    // The second constructor argument is null for every button; captions come from
                    // the CustomQuery resources, not the MessageBoxButton ones.
                    messageBoxResultCommandTemplatesList.Add(new CustomQueryButtonViewModel(Resources.CustomQuery_OK, null, DialogResult.OK));
                    break;
                case MessageBoxButtons.OKCancel:
                    messageBoxResultCommandTemplatesList.Add(new CustomQueryButtonViewModel(Resources.CustomQuery_OK, null, DialogResult.OK));
                    messageBoxResultCommandTemplatesList.Add(new CustomQueryButtonViewModel(Resources.CustomQuery_Cancel, null, DialogResult.Cancel));
                    break;
                // Only this set and RetryCancel produce Abort, Retry or Ignore results, so
                // handlers of the returned results must cover these too.
                case MessageBoxButtons.AbortRetryIgnore:
                    messageBoxResultCommandTemplatesList.Add(new CustomQueryButtonViewModel(Resources.CustomQuery_Abort, null, DialogResult.Abort));
                    messageBoxResultCommandTemplatesList.Add(new CustomQueryButtonViewModel(Resources.CustomQuery_Retry, null, DialogResult.Retry));
                    messageBoxResultCommandTemplatesList.Add(new CustomQueryButtonViewModel(Resources.CustomQuery_Ignore, null, DialogResult.Ignore));
                    break;
                case MessageBoxButtons.YesNoCancel:
                    messageBoxResultCommandTemplatesList.Add(new CustomQueryButtonViewModel(Resources.CustomQuery_Yes, null, DialogResult.Yes));
                    messageBoxResultCommandTemplatesList.Add(new CustomQueryButtonViewModel(Resources.CustomQuery_No, null, DialogResult.No));
                    messageBoxResultCommandTemplatesList.Add(new CustomQueryButtonViewModel(Resources.CustomQuery_Cancel, null, DialogResult.Cancel));
                    break;
                case MessageBoxButtons.YesNo:
                    messageBoxResultCommandTemplatesList.Add(new CustomQueryButtonViewModel(Resources.CustomQuery_Yes, null, DialogResult.Yes));
                    messageBoxResultCommandTemplatesList.Add(new CustomQueryButtonViewModel(Resources.CustomQuery_No, null, DialogResult.No));
                    break;
                case MessageBoxButtons.RetryCancel:
                    // RetryCancel reuses the Retry and Cancel captions of the sets above, so
                    // changing one of those resources changes every set that uses it.
                    messageBoxResultCommandTemplatesList.Add(new CustomQueryButtonViewModel(Resources.CustomQuery_Retry, null, DialogResult.Retry));
                    messageBoxResultCommandTemplatesList.Add(new CustomQueryButtonViewModel(Resources.CustomQuery_Cancel, null, DialogResult.Cancel));
                    break;
            }
            return messageBoxResultCommandTemplatesList;
        }
    }
}
