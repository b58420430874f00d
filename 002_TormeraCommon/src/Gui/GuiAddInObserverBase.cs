using System;
using System.Reflection;
using log4net;
using Tormera.Common.Gui.ViewModel;

namespace Tormera.Common.Gui
{
    /// <summary>
    /// A basic add-in provider. Subscribes to AddIn classes directly to inform them
    /// when the UI has navigated to them.
    /// </summary>
    public abstract class GuiAddInObserverBase : IGuiAddInObserver, IGuiAddInSpecificRegistration
    {
        /// <summary>
        /// Lowest load order meant for custom add-ins; smaller values are left below it.
        /// </summary>
        protected const int CustomAddInMinimumLoadOrder = 2000;

        private readonly ILog _logger = LogManager.GetLogger(typeof (GuiAddInObserverBase));

        // It is now up to subclasses to set up their own tool details.
        protected ToolDetailCollection Tools { get; } = new ToolDetailCollection();

        /// <summary>
        /// Constructor for the <see cref="GuiAddInObserverBase"/> class.
        /// </summary>
        protected GuiAddInObserverBase()
        {
            Name = string.Empty;
            Version = string.Empty;
        }

        public void GuiAddInSpecificRegister(IGuiAddInSubject guiManager)
        {
            // The manager is stored before the event subscriptions and the subclass hook, so
            // PerformSpecificRegistration can already call AddTool and other members on it.
            Manager = guiManager ?? throw new ArgumentNullException(nameof(guiManager), CommonResources.NullIsNotAPermittedValue);
            Manager.BeforeNavigateTo += BeforeNavigateTo;
            Manager.NavigatedTo += NavigatedTo;
            // Only a WPF shim manager supplies a view model; for any other manager
            // FrontEndViewModel stays null and CurrentLocation reads as an empty string.
            FrontEndViewModel = (guiManager as GuiAddInSubjectWpfShim)?.FrontEndViewModel;
            PerformSpecificRegistration();
        }

        /// <summary>
        /// Method for subclasses to perform GUI Registeration.
        /// </summary>
        protected virtual void PerformSpecificRegistration()
        {
        }

        /// <summary>
        /// Method for subclasses to Undo what they did in <see cref="PerformSpecificRegistration"/>
        /// </summary>
        protected internal virtual void PerformSpecificDeregistration()
        {
        }

        /// <summary>
        /// Raised when the Manager is navigating.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Information about the navigation event.</param>
        protected virtual void BeforeNavigateTo(object sender, NavigationCancelEventArgs e)
        {
        }

        /// <summary>
        /// Raised when the manager has navigated.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Information about the navigation event.</param>
        protected abstract void NavigatedTo(object sender, NavigationEventArgs e);

        protected string CurrentLocation => FrontEndViewModel?.Navigation?.CurrentLocation ?? string.Empty;

        /// <summary>
        /// Tell the instance to undo what they did in <see cref="GuiAddInSpecificRegister"/>.
        /// </summary>
        /// <param name="guiManager">The manager to register specific add-in widgets with.</param>
        public void GuiAddInSpecificUnregister(IGuiAddInSubject guiManager)
        {
            // The subclass undoes its work first, while Manager is still set, because it may need
            // it to remove tools; Manager is cleared last.
            PerformSpecificDeregistration();
            Manager.NavigatedTo -= NavigatedTo;
            Manager.BeforeNavigateTo -= BeforeNavigateTo;
            Manager = null;
        }

        /// <summary>
        /// The display name of the add-in.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// The version of the add-in.
        /// </summary>
        public string Version { get; private set; }

        /// <summary>
        /// Indicates the order to load the add-in in.
        /// </summary>
        public int LoadOrder { get; protected set; }

        /// <summary>
        /// Given that GuiAddInObserverBase-derived add-ins are part of the executable,
        /// their versions are in that executable, so this will give me a means of fetching that.
        /// </summary>
        protected internal void SetVersionFromObject(object typeInAssembly)
        {
            if (typeInAssembly == null)
            {
                throw new ArgumentNullException(nameof(typeInAssembly), CommonResources.NullIsNotAPermittedValue);
            }

            var objectType = typeInAssembly.GetType();
            var assembly = objectType.Assembly;

            var assemblyName = assembly.GetName();
            var version = assemblyName.Version;
            Version = version.ToString(4);
        }

        /// <summary>
        /// Used to set the add-in name. This is not used for much, but the
        /// Tormera internal add-ins use it.
        /// </summary>
        /// <param name="newName"></param>
        protected internal void SetName(string newName)
        {
            Name = newName;
        }

        /// <summary>
        /// A protected wrapper around AddTool to pick up unexpected
        /// ArgumentExceptions and perform fault handling on its behalf.
        /// </summary>
        /// <param name="details">The details of the tool to add.</param>
        /// <returns>Whether the tool was added.</returns>
        protected internal bool AddToolHelper(IToolDetails details)
        {
            bool result = false;
            try
            {
                // The local collection is added to first, so a duplicate Id throws before the
                // manager sees the tool; an ArgumentException from either call is logged and
                // reported as false.
                Tools.Add(details.Id, details);
                Manager.AddTool(details, false);
                result = true;
            }
            catch (ArgumentException argx)
            {
                _logger.Debug("Caught argument exception on attempt to add tool. Handling.", argx);
            }

            return result;
        }

        /// <summary>
        /// Removes all tools attributable to the connector.
        /// Generally you want to call this in the Deregister function.
        /// </summary>
        /// <returns>A value indicating if the remove was successful.</returns>
        protected internal bool RemoveAllMyTools()
        {
            foreach (var pair in Tools)
            {
                // Every tool in the collection is removed from the manager before the collection
                // is cleared, so an exception here leaves the local list intact.
                Manager.RemoveTool(pair.Value);
            }

            Tools.Clear();
            return true;
        }

        /// <summary>
        /// Set to the parent Manager when Registering. Set to null when unregistering.
        /// </summary>
        protected internal IGuiAddInSubject Manager { protected get; set; }

        /// <summary>
        /// Set during registration from the manager when it is a WPF shim; otherwise null.
        /// </summary>
        protected internal FrontEndViewModel FrontEndViewModel { protected get; set; }

        // In theory, all classes derived from this one want to know when
        // they have been registered so they know when they are able to call
        // the AddTool function on the manager.

        public abstract bool IsValidForProduct(string productName);
    }
}
