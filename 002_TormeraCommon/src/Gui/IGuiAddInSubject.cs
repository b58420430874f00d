using System;
using System.Windows.Forms;
using Tormera.Common.Gui.ViewModel;

namespace Tormera.Common.Gui
{
    /// <summary>
    /// The <see cref="IGuiAddInSubject"/> class provides the addition and removal
    /// of third-party entries to the main application's graphical user interface.
    /// </summary>
    ///
    /// <para>Third-party add-ins are designed to add entries to the graphical user interface
    /// shown by the main executable of the vendor-specific product.  This interface
    /// provides all of the API necessary to add tools, categories, and controls to
    /// the top-level list view, tools menu, and display aberea of the main application.</para>
    public interface IGuiAddInSubject : INavigable
    {
        /// <summary>
        /// An event that is raised when a registered add-in is added to the system,
        /// implying that the UI may need to be rebuilt to show the new entries from the
        /// module.
        /// </summary>
        event EventHandler<AddInEventArgs> AddInRegistered;
        /// <summary>
        /// An event that is raised when a registered add-in is removed from the system,
        /// implying that the UI may need to be rebuilt to hide the entries from the
        /// removed module.
        /// </summary>
        event EventHandler<AddInEventArgs> AddInRemoved;

        /// <summary>
        /// Adds a new tool to the list of tools that can be seen in the main application.
        /// </summary>
        /// <param name="toolDetails">The details of the tool (name, image, control).</param>
        /// <param name="selectAfterAdding">A boolean indicating whether or not the tool
        /// should be selected immediately after adding it to the list.</param>
        /// <returns></returns>
        object AddTool( IToolDetails toolDetails, bool selectAfterAdding );
        /// <summary>
        /// Removes the tool with the specified details from the current UI.  Note
        /// that this does not guarantee that selection switches or the UI will refresh,
        /// it only removes that particular detail/entry point/etc from the UI.
        /// </summary>
        /// <param name="toolDetails">The details of the tool that should be removed.</param>
        /// <returns></returns>
        bool RemoveTool( IToolDetails toolDetails );

        /// <summary>
        /// Adds a menu whose entries come from the given details. FindMenu looks it up later by Id.
        /// </summary>
        void AddMenu(IMenuDetails menuDetails);

        /// <summary>
        /// Adds a new category to the tools list for display in the group box at the
        /// top of the main form.
        /// </summary>
        /// <param name="categoryDetails">The details of the category.</param>
        /// <returns></returns>
        [System.Obsolete("Categories are no longer used.", true)]
        object AddCategory(ICategoryDetails categoryDetails);
        /// <summary>
        /// Removes the category from the tools list for display in the group box at the
        /// top of the main form.
        /// </summary>
        /// <param name="categoryDetails">The details of the category.</param>
        /// <returns></returns>
        [System.Obsolete("Categories are no longer used.", true)]
        bool RemoveCategory(ICategoryDetails categoryDetails);

        /// <summary>
        /// *Obsolete (for WPF UI) - instead set FrontEndViewModel.DisplayContent
        /// <para>Sets the display area of the system to be the control provided.</para>
        /// </summary>
        /// <param name="controlToShow"></param>
        [Obsolete("Should not be used for the WPF view. Set the appropriate viewmodel property instead.")]
        void ShowControl( Control controlToShow );

        /// <summary>
        /// The WPF view model behind the main window. Set its display content instead of calling
        /// ShowControl.
        /// </summary>
        FrontEndViewModel FrontEndViewModel { get; }

        /// <summary>
        /// Registers the add in.
        /// </summary>
        /// <param name="addIn">The add in.</param>
        /// <returns>
        /// 	<c>true</c> if this instance has registered the add in; otherwise, <c>false</c>.
        /// </returns>
        bool RegisterAddIn(IGuiAddInObserver addIn);
        /// <summary>
        /// Unregisters the add in.
        /// </summary>
        /// <param name="addIn">The add in.</param>
        /// <returns>
        /// 	<c>true</c> if this instance has unregistered the add in; otherwise, <c>false</c>.
        /// </returns>
        bool UnregisterAddIn(IGuiAddInObserver addIn);
        /// <summary>
        /// Selects the tool.
        /// </summary>
        /// <param name="toolDetails">The tool details.</param>
        /// <param name="raiseToolChangeEvents">if set to <c>true</c> tool change events will be raised.</param>
        /// <returns>
        /// 	<c>true</c> if this instance has select the tool; otherwise, <c>false</c>.
        /// </returns>
        bool SelectTool(IToolDetails toolDetails, bool raiseToolChangeEvents);

        /// <summary>
        /// Registers the status provider.
        /// </summary>
        /// <param name="provider">The provider.</param>
        [Obsolete("In the .NET world, StatusProvider is also considered obsolete entirely in favor of other status indicator approaches.")]
        void RegisterStatusProvider( IStatusProvider provider);
        /// <summary>
        /// Registers the progress provider.
        /// </summary>
        /// <param name="provider">The provider.</param>
        void RegisterProgressProvider( IProgressProvider provider);
        /// <summary>
        /// Unregisters the status provider.
        /// </summary>
        /// <param name="provider">The provider.</param>
        [Obsolete("In the .NET world, StatusProvider is also considered obsolete entirely in favor of other status indicator approaches.")]
        void UnregisterStatusProvider( IStatusProvider provider);
        /// <summary>
        /// Unregisters the progress provider.
        /// </summary>
        /// <param name="provider">The provider.</param>
        void UnregisterProgressProvider(IProgressProvider provider);

        /// <summary>
        /// Finds the menu with the specified identifier.
        /// </summary>
        /// <param name="menuId">The identifier of the menu.</param>
        /// <returns>The menu details found.</returns>
        IMenuDetails FindMenu(string menuId);
    }
}
