using System;
using System.Drawing;
using System.Windows.Forms;
using Tormera.Common.Commands;
using Tormera.Common.Conditions;

namespace Tormera.Common.Gui
{
    /// <summary>
    /// A generic add-in bindings view. The GuiDisplayControl
    /// accepts a control, icon, and name to place in a gui
    /// manager. On NavigateTo events, the GuiDisplayControl
    /// raises a flag indicating whether it's the Active add-in.
    /// The NavigatedTo function calls the virtual PrepareToShow
    /// function if the active flag has been raised.
    /// </summary>
    /// <typeparam name="TControl">The user control to embed within the
    /// connector.</typeparam>
    public class GuiDisplayControl<TControl> : GuiAddInObserverBase, IStatusProvider where TControl : Control
    {
        protected ICondition Active { get; private set; }

        public event EventHandler<StatusEventArgs> OnStatusUpdate;

        private readonly Image _myIcon;
        private ToolDetails _toolDetails;

        public GuiDisplayControl(TControl control, Image icon, string displayName)
        {
            Control = control ?? throw new ArgumentNullException(nameof(control), CommonResources.NullIsNotAPermittedValue);
            _myIcon = icon ?? throw new ArgumentNullException(nameof(icon), CommonResources.NullIsNotAPermittedValue);
            SetName(displayName);

            // The version comes from the assembly that defines the control's type, not from this
            // class's assembly.
            SetVersionFromObject(Control);

            Active = new SimpleCondition(false);

            if (Control is IStatusProvider provider)
            {
                provider.OnStatusUpdate += HandleStatusUpdateFromControl;
            }
        }

        private void HandleStatusUpdateFromControl(object sender, StatusEventArgs e)
        {
            SendStatusUpdate(sender, e);
        }

        private void SendStatusUpdate(object sender, StatusEventArgs e)
        {
            OnStatusUpdate?.Invoke(sender, e);
        }

        protected void SendStatusUpdate(string message)
        {
            SendStatusUpdate(this, new StatusEventArgs(message, DateTime.Now, StatusLevel.Information));
        }

        protected override void PerformSpecificRegistration()
        {
            // create tool details
            _toolDetails = new ToolDetails(
                Name,
                Name,
                _myIcon,
                new WpfUiRelayCommand(Name, Name, o => { Manager.NavigateTo(Name); }, null),
                null);
            // The tool is added with selection requested.
            Manager.AddTool(_toolDetails, true);
        }

        /// <summary>
        /// The method called when the gui navigates to it.
        /// Performs a check to see if it's the active add-in.
        /// If it's active, it calls PrepareToShow.
        /// If it's not active, it does nothing.
        /// </summary>
        /// <param name="sender">The gui subject notifying the observer of navigation.</param>
        /// <param name="e">Additional information on the navigation event.</param>
        protected override void NavigatedTo(object sender, NavigationEventArgs e)
        {
            ((SimpleCondition)Active).Value = e.Location.Equals(Name, StringComparison.OrdinalIgnoreCase);

            // Until registration has created the tool details, navigation only updates Active.
            if (_toolDetails != null)
            {
                _toolDetails.Selected = Active.Value;
                if (Active.Value)
                {
                    // PrepareToShow runs before the tool is selected and the control is shown, so
                    // a subclass can ready the control first.
                    PrepareToShow();
                    Manager.SelectTool(_toolDetails, true);
                    Manager.ShowControl(Control);
                }
            }
        }

        public override bool IsValidForProduct(string productName)
        {
            return true;
        }

        protected virtual void PrepareToShow() { }

        public IToolDetails Tool => _toolDetails;

        protected TControl Control { get; }
    }
}
