namespace Tormera.Common.Gui
{
    /// <summary>
    /// The IGuiAddInSpecificRegistration interface is provided by plugin assemblies or
    /// add-in assemblies that allow a vendor to internally store data about a generic
    /// add-in in their own registration code without entanglement with other vendors
    /// add-ins or plugins.
    /// </summary>
    public interface IGuiAddInSpecificRegistration
    {
        /// <summary>
        /// The method that is called when the main application's GUI manager is ready for
        /// the add-in to register itself.
        /// </summary>
        /// <param name="guiManager"></param>
        void GuiAddInSpecificRegister( IGuiAddInSubject guiManager );

        /// <summary>
        /// The method that is called when the main application's GUI manager is ready for
        /// the add-in to remove references to the add-in or any UI elements that it previously
        /// added to the main setup program UI.
        /// </summary>
        /// <param name="guiManager"></param>
        void GuiAddInSpecificUnregister( IGuiAddInSubject guiManager );
    }
}
