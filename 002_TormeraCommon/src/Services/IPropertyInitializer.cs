namespace Tormera.Common.Services
{
    /// <summary>
    /// Property Initializers are designed to be used in specific nested object systems.
    /// </summary>
    /// <remarks>
    /// The IPropertyInitializer is useful when you want to a class that is designed to be
    /// initialized by NetReflector, which serializes and deserializes based on a specific
    /// contract set for the object in the NetReflector environment, but where only a small
    /// part of the initialization needs to be user-defined (and hence represented by another
    /// NetReflector class).  The specific use in Tormera is to provide a toehold for third-party,
    /// user-defined initialization of an Update function in an Update control provider.
    /// </remarks>
    public interface IPropertyInitializer
    {
        /// <summary>
        /// Adds or sets the properties that this initializer supplies in the container.
        /// </summary>
        void InitializePropertiesIn(IPropertyService container);
    }
}
