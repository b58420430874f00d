/*
 * A context and parameter resolver that also accepts a default value for each key.
 */
namespace Tormera.Common.Services
{
    public interface IPropertySet : IContext, IParameterResolver
    {
        void SetDefaultValue(string key, object theValue);
    }
}
