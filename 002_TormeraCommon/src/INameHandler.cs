/*
 * Builds a file name from resolved parameters and compares handlers for equivalence.
 */
namespace Tormera.Common
{
    public interface INameHandler
    {
        string FileName( IParameterResolver parameters );
        bool IsEquivalentTo( INameHandler handler );
    }
}
