namespace Tormera.Common.Gui
{
    /// <summary>
    /// The IGuiAddInObserver interface provides the backbone to a configurable user interface.
    /// This interface describes the information about an add-in that the main application
    /// user interface needs to know.  It could be written with the "new" syntax as:
    /// <code>
    /// interface IGuiAddInObserver
    /// {
    ///     string Name { get; }
    ///     string Version { get; }
    /// 
    ///     int LoadOrder { get; }
    ///     
    ///     bool IsValidForProduct( string productName );
    /// }
    /// </code>
    /// </summary>
    public interface IGuiAddInObserver
    {
        /// <summary>
        /// The user-visible name of the add-in.  For lists where the add-in can be
        /// displayed, this is the name that will be shown.  It should probably be the
        /// name of the vendors module, such as "Configuration", "Site Manager", etc.
        /// </summary>
        string Name { get; }
        /// <summary>
        /// A descriptive string describing the source, component, or module where
        /// this message was created. It should also include a version number and/or
        /// the fully-qualified name of the source file where the message was logged.
        /// </summary>
        string Version { get; }

        /// <summary>
        /// Gets the order that this module must load before in relation to the main
        /// UI components. In normal cases, plugins will load at 0, and overrides of the
        /// built-in functionality or system configuration code that depends on the
        /// core functions being present via Services or direct members will load at
        /// 10.
        /// </summary>
        /// <remarks>Versions 4.2.x and earlier automatically determine load order based
        /// on reflection.  Versions 5.0.x and later will make the order explicit.</remarks>
        int LoadOrder { get; }

        /// <summary>
        /// Determines whether the add-in is valid for the parametrized product.
        /// </summary>
        /// <param name="productName">Name of the product.</param>
        /// <returns><c>true</c> if this instance is valid for product; otherwise, <c>false</c>.</returns>
        bool IsValidForProduct(string productName);
    }
}
