namespace Tormera.Common.Help
{
    /// <summary>
    /// The IContextHelpRegistration interface is provided by plugin assemblies or
    /// add-in assemblies that allow a vendor to internally store data about a generic
    /// add-in in their own registration code without entanglement with other vendors
    /// add-ins or plugins.
    /// </summary>
    public interface IContextHelpRegistration
    {
        /// <summary>
        /// Adds this add-in's help mappings to the given help object.
        /// </summary>
        void RegisterWith(IApplicationHelp help);
    }
}
