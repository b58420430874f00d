using System;

namespace Tormera.Common.Gui
{
    /// <summary>
    /// The IThirdPartyReference interface is used by the IAboutControl interface to
    /// show a list of the third-party components that are used internally by the vendor's
    /// modules.
    /// </summary>
    public interface IThirdPartyReference
    {
        /// <summary>
        /// DetailOperation is the action run to show the details of the reference.
        /// </summary>
        string Name { get; }
        string DetailsText { get; }
        Action DetailOperation { get; }
    }
}
