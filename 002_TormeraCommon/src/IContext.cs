/*
 * Parameter resolver that can also set named values.
 */
namespace Tormera.Common
{
    public interface IContext : IParameterResolver
    {
        void SetValue(string parameterName, object theValue);
    }
}
