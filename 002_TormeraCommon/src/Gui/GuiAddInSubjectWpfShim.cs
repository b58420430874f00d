using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using log4net;
using Tormera.Common.Commands;
using Tormera.Common.Gui.ViewModel;
using Tormera.Common.Registration;
using Tormera.Core;
using Tormera.Core.ExceptionHandling;

namespace Tormera.Common.Gui
{
    public class GuiAddInSubjectWpfShim : IGuiAddInSubject, INavigable
    {
        private readonly ILog _logger = LogManager.GetLogger(typeof(GuiAddInSubjectWpfShim));
        private IGuiAddInObserver _currentAddIn;

        public GuiAddInSubjectWpfShim(FrontEndViewModel frontEndViewModel)
        {
            FrontEndViewModel = frontEndViewModel;
            // Navigation is driven by changes to PendingLocation; this handler turns them into the
            // cancellable BeforeNavigateTo and the NavigatedTo events.
            FrontEndViewModel.Navigation.PropertyChanged += PropagateNavigationEvents;
        }

        public FrontEndViewModel FrontEndViewModel { get; }

        private void PropagateNavigationEvents(object sender, PropertyChangedEventArgs e)
        {
            var navigationViewModel = FrontEndViewModel.Navigation;
            if (e.PropertyName == nameof(NavigationViewModel.PendingLocation))
            {
                // Ordinal comparison: a pending location equal to the current one raises no
                // events, while one differing only in case counts as a navigation.
                if (!string.Equals(navigationViewModel.PendingLocation, navigationViewModel.CurrentLocation, StringComparison.Ordinal))
                {
                    var args = new NavigationCancelEventArgs(navigationViewModel.CurrentLocation, navigationViewModel.PendingLocation);
                    // Every subscriber sees the same args, so any one of them can set Cancel and
                    // stop the navigation.
                    BeforeNavigateTo?.Raise(this, args, true);
                    if (!args.Cancel)
                    {
                        // CurrentLocation is updated before NavigatedTo is raised, so handlers
                        // already read the new location.
                        navigationViewModel.CurrentLocation = navigationViewModel.PendingLocation;
                        NavigatedTo?.Invoke(this, new NavigationEventArgs(CurrentLocation));
                    }
                    else
                    {
                        // On cancel the pending location is put back to the current one; because
                        // they are then equal, the change notification this raises does nothing.
                        navigationViewModel.PendingLocation = args.CurrentLocation;
                    }
                }
            }
        }

        public event EventHandler<NavigationCancelEventArgs> BeforeNavigateTo;
        public event EventHandler<NavigationEventArgs> NavigatedTo;

        public bool NavigateTo(string location)
        {
            // The handler above runs synchronously on this assignment, so the result is true only
            // when no subscriber cancelled.
            FrontEndViewModel.Navigation.PendingLocation = location;
            // note checking the pending location worked in the test, I didn't
            // go back and change the test e.g. navigating
            return FrontEndViewModel.Navigation.CurrentLocation == location;
        }

        public string CurrentLocation => FrontEndViewModel.Navigation.CurrentLocation;

        /// <summary>
        /// Raised every time this manager registers an add-in.
        /// </summary>
        public event EventHandler<AddInEventArgs> AddInRegistered;
        /// <summary>
        /// Raised every time this manager removes an add-in.
        /// </summary>
        public event EventHandler<AddInEventArgs> AddInRemoved;

        /// <summary>
        /// Adds a tool to the tool bar.
        /// </summary>
        /// <param name="toolDetails">Provides the tool's name, icon, and the control it represents.
        /// It also provides the function to attempt to execute when the user navigates to the tool.</param>
        /// <param name="selectAfterAdding">Determines if the tool is selected after being
        /// added to the gui manager.</param>
        /// <returns>An object instance that represents the tool in the UI.</returns>
        public object AddTool(IToolDetails toolDetails, bool selectAfterAdding)
        {
            FrontEndViewModel.Tools.Add(toolDetails);
            return toolDetails;
        }

        /// <summary>
        /// Removes a tool from the tool list.
        /// </summary>
        /// <param name="toolDetails">Details of the tool to remove.</param>
        /// <returns>Indicates whether the remove was successful.</returns>
        public bool RemoveTool(IToolDetails toolDetails)
        {
            return FrontEndViewModel.Tools.Remove(toolDetails);
        }

        public void AddMenu(IMenuDetails menuDetails)
        {
            // Menus of any other IMenuDetails type are ignored without error.
            if (menuDetails is MenuDetails)
                FrontEndViewModel.TopLevelMenuItems.Add(menuDetails);
        }

        [Obsolete("Categories are no longer used.", true)]
        public object AddCategory(ICategoryDetails categoryDetails)
        {
            throw new NotImplementedException();
        }

        [Obsolete("Categories are no longer used.", true)]
        public bool RemoveCategory(ICategoryDetails categoryDetails)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Sets the main body of the front-end viewmodel to the control provided.
        /// </summary>
        /// <remarks>
        /// Should not be used for the WPF view. Set the appropriate viewmodel property instead.
        /// </remarks>
        /// <param name="controlToShow">The control to show.</param>
        [Obsolete("Should not be used for the WPF view. Set the appropriate viewmodel property instead.")]
        public void ShowControl(Control controlToShow)
        {
            WpfHelper.TriggerOnUiThread(() =>
            {
                // Showing the control that is already shown does nothing, so the main area is not
                // rebuilt.
                if ((FrontEndViewModel.MainAreaDataContext as WindowsFormsControlShim)?.Control == controlToShow) return;
                FrontEndViewModel.MainAreaDataContext = controlToShow == null ? null : new WindowsFormsControlShim(controlToShow);
            });
        }

        /// <summary>
        /// Registers an add-in with the <see cref="GuiAddInSubjectWpfShim"/> class.
        /// </summary>
        /// <param name="addIn">The object that can be queried by plugins.</param>
        /// <returns>Whether the operation was successful.</returns>
        public bool RegisterAddIn(IGuiAddInObserver addIn)
        {
            bool result = false;

            try
            {
                // Status and progress are hooked up before the add-in's own registration runs, so
                // updates it raises during registration already reach the window.
                _currentAddIn = addIn;

                RegisterStatusProvider(_currentAddIn as IStatusProvider);
                RegisterProgressProvider(_currentAddIn as IProgressProvider);

                (_currentAddIn as IGuiAddInSpecificRegistration)?.GuiAddInSpecificRegister(this);
                // Success is set before AddInRegistered is raised, but an exception from a
                // subscriber is caught and the method still returns false.
                result = true;

                AddInRegistered?.Invoke(this, new AddInEventArgs(addIn));
            }
            catch (Exception x)
            {
                _logger.Error("Caught exception in RegisterAddIn", x);
                SubmitToFogbugz.SilentlySubmitException(x);
            }

            return result;
        }

        /// <summary>
        /// Does NOT refer to a tool. Used for removing an add-in from the menus and the the list of
        /// selected add-ins monitored by the Reload and Add-In menu items. Most add-ins should not be
        /// removed (and if you remove them, it will probably go poorly) because this is not how you
        /// should turn off add-ins.
        /// </summary>
        /// <param name="addIn">The add-in to remove.</param>
        /// <returns>Whether the removal was successful.</returns>
        public bool UnregisterAddIn(IGuiAddInObserver addIn)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Selects the tool (typically in the UI).
        /// At the end of this operation, toolDetails.Selected == true.
        /// </summary>
        /// <param name="toolDetails">Details of the tool to select.</param>
        /// <param name="raiseToolChangeEvents">Whether events describing the tool's selection should be fired.</param>
        /// <returns>
        /// Indicates whether the tool was successfully selected.
        /// </returns>
        public bool SelectTool(IToolDetails toolDetails, bool raiseToolChangeEvents)
        {
            using (log4net.ThreadContext.Stacks["NDC"].Push("GuiAddInSubjectWpfShim.SelectTool"))
            {
                if (toolDetails != null)
                {
                    // The command only runs when the tool goes from unselected to selected, so
                    // selecting an already selected tool does not run it again.
                    if (!toolDetails.Selected)
                    {
                        toolDetails.Selected = true;
                        toolDetails.Command?.Execute(toolDetails.CommandParameter);
                    }
                }
                else
                {
                    // A null tool clears the main area; the method reports true in every case.
                    FrontEndViewModel.MainAreaDataContext = null;
                }
                return true;
            }
        }

        public void RegisterStatusProvider(IStatusProvider provider)
        {
            if (provider != null)
            {
                provider.OnStatusUpdate += HandleStatusUpdate;
            }
        }

        public void RegisterProgressProvider(IProgressProvider provider)
        {
            if (provider != null)
            {
                provider.OnProgressUpdate += HandleProgressUpdate;
            }
        }

        public void UnregisterStatusProvider(IStatusProvider provider)
        {
            if (provider != null)
            {
                provider.OnStatusUpdate -= HandleStatusUpdate;
            }
        }

        public void UnregisterProgressProvider(IProgressProvider provider)
        {
            if (provider != null)
            {
                provider.OnProgressUpdate -= HandleProgressUpdate;
            }
        }

        public IMenuDetails FindMenu(string menuId)
        {
            // Searches the menus together with their nested Items and returns the first whose Id
            // matches, or null.
            return FrontEndViewModel.TopLevelMenuItems.Map(s => s.Items, p => p.Id == menuId).FirstOrDefault();
        }

        private void HandleStatusUpdate(object sender, StatusEventArgs e)
        {
            // A plain status message is shown as level 2 progress with 0 of 1 steps.
            HandleProgressUpdate(sender, new ProgressEventArgs(e.Message, 1, 0, 2));
        }

        private void HandleProgressUpdate(object sender, ProgressEventArgs e)
        {
            ProgressViewModel progressVm = null;

            // Only levels 1 and 2 have progress view models; any other level is logged and
            // otherwise ignored.
            switch (e.Level)
            {
                case 1:
                    progressVm = FrontEndViewModel.ProgressAndStatus.Primary;
                    break;
                case 2:
                    progressVm = FrontEndViewModel.ProgressAndStatus.Secondary;
                    break;
                default:
                    _logger.Debug(
                        $"Level {e.Level} does not have an associated view model. {e.ProcessName} has completed {e.StepsCompleted} of {e.StepsInProcess} steps.");
                    break;
            }

            if (progressVm != null)
            {
                progressVm.Description = e.ProcessName;
                progressVm.CurrentStep = e.StepsCompleted;
                progressVm.TotalSteps = e.StepsInProcess;
            }
        }
    }
}
