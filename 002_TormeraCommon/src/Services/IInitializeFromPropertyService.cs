namespace Tormera.Common.Services
{
    /// <summary>
    /// IInitializedFromPropertyService is designed to provide a simple mechanism for
    /// "plugin" style objects that are not initialized in a way that provides dependence
    /// upon a <see cref="ServiceHandlerBase"/> to populate from an <see cref="IPropertyService"/>.
    /// </summary>
    public interface IInitializeFromPropertyService
    {
        /// <summary>
        /// Fills this object from the property service after it has been created.
        /// </summary>
        void InitializeFrom(IPropertyService propertyService);
    }
}
