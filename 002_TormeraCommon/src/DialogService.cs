/*
 * Maps view model types to factories that build their dialogs, so callers can get a dialog by
 * passing only a view model. Registrations go through ForViewModel, whose expression stores a
 * type-checked factory under the view model type and replaces any earlier one, including the
 * built-in CustomQueryViewModel entry. Lookups key on the view model's runtime type, so a derived
 * view model does not find its base type's factory. GetDialogFor then sets the owner to the main
 * window, while GetTopLevelDialogFor keeps whatever owner the factory gave.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using log4net;
using Tormera.Common.Gui;
using Tormera.Common.Gui.View;
using Tormera.Common.Gui.ViewModel;
using Tormera.Core;

namespace Tormera.Common
{
    public class DialogService : IDialogService
    {
        /// <summary>
        /// Each factory takes the view model as object. The built-in entry reads
        /// Application.Current.MainWindow only when a dialog is built, not when the service is
        /// created.
        /// </summary>
        private readonly Dictionary<Type, Func<object, IDialog>> _dialogDictionary = new Dictionary<Type, Func<object, IDialog>>
        {
            {typeof(CustomQueryViewModel), vm => new CustomQueryView {DataContext = vm, Owner = Application.Current.MainWindow}}
        };

        public class DialogRegistrationExpression<TDialogViewModel>
            where TDialogViewModel : class
        {
            private readonly DialogService _dialogService;

            public DialogRegistrationExpression(DialogService dialogService)
            {
                _dialogService = dialogService;
            }

            public void Use<TDialog>()
                where TDialog : IDialog, new()
            {
                // Builds a fresh dialog for every request, and this factory sets no owner.
                SetFactoryMethod(vm => new TDialog
                                       {
                                           DataContext = vm
                                       });
            }

            public void Use<TDialog>(TDialog dialog)
                where TDialog : IDialog
            {
                // The same dialog instance is handed out on every request, with its DataContext
                // replaced by the latest view model each time.
                SetFactoryMethod(vm =>
                                 {
                                     dialog.DataContext = vm;
                                     return dialog;
                                 });
            }

            public void SetFactoryMethod(Func<TDialogViewModel, IDialog> dialogFactory)
            {
                // The indexer assignment overwrites an existing entry for the type instead of
                // throwing on a duplicate.
                _dialogService._dialogDictionary[typeof(TDialogViewModel)] = o =>
                                                                             {
                                                                                 var vm = o as TDialogViewModel;
                                                                                 // A null, or an object of another type, is rejected
                                                                                 // before the factory runs.
                                                                                 if (vm == null)
                                                                                 {
                                                                                     throw new ArgumentException("The view model should have been an " + typeof(TDialogViewModel).Name);
                                                                                 }

                                                                                 try
                                                                                 {
                                                                                     return dialogFactory(vm);
                                                                                 }
                                                                                 catch (Exception x)
                                                                                 {
                                                                                     var message = "An exception occurred when attempting to create the dialog associated with a " + typeof(TDialogViewModel).Name;

                                                                                     GetType().Log().Error(message, x);
                                                                                     // Logged under the registration expression's type,
                                                                                     // then rethrown unchanged so the caller still sees
                                                                                     // the factory's failure.
                                                                                     throw;
                                                                                 }
                                                                             };
            }
        }

        public IDialog GetDialogFor<TDialogViewModel>(TDialogViewModel viewModel)
        {
            // A null viewModel throws here when GetType is called.
            IDialog dialog = _dialogDictionary
                .GetValueOrDefault(viewModel.GetType(), GetBasicDialog, false)(viewModel);

            // This overrides any owner the factory set. Without a WPF application the owner is
            // null. An unregistered type gets null back, as from GetTopLevelDialogFor.
            if (dialog != null)
            {
                dialog.Owner = Application.Current?.MainWindow;
            }

            return dialog;
        }

        public IDialog GetTopLevelDialogFor<TDialogViewModel>(TDialogViewModel viewModel)
        {
            return _dialogDictionary
                .GetValueOrDefault(viewModel.GetType(), GetBasicDialog, false)(viewModel);
        }

        public DialogRegistrationExpression<TDialogViewModel> ForViewModel<TDialogViewModel>()
            where TDialogViewModel : class
        {
            return new DialogRegistrationExpression<TDialogViewModel>(this);
        }

        private IDialog GetBasicDialog(object viewModel)
        {
            // Ignores its argument. GetDialogFor skips setting the owner when it gets this null.
            return null;
        }
    }
}
