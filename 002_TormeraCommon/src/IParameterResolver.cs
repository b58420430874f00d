/*
 * Looks up named parameter values, either untyped or as a requested type.
 */
namespace Tormera.Common
{
    public interface IParameterResolver
    {
        object GetValue(string parameterName);

        TType GetValue<TType>(string parameterName);
    }
}
