namespace Tormera.Common.Gui
{
    /// <summary>
    /// The IAboutControl allows developers to add details about an add-in to an
    /// "About System" dialog implementing the particular control, without coupling the
    /// dialog design to the add-in itself, and allowing numerous add-ins to add
    /// their own details that are only available when they are loaded.
    /// </summary>
    public interface IAboutControl
    {
        /// <summary>
        /// The method that is called when an observer wants to add its details
        /// to the about control.
        /// </summary>
        /// <param name="addIn"></param>
        void AddDetails( IGuiAddInObserver addIn );

        /// <summary>
        /// The method that is called when an observer wants to add a third-party licensing
        /// reference.
        /// </summary>
        /// <param name="reference">The third-party reference object that provides the
        /// name, URL, device context, etc, to show in the dialog.</param>
        void AddThirdPartyReference( IThirdPartyReference reference );
    }
}
