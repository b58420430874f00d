/*
 * Validation failure that can try to resolve itself and report success.
 */
namespace Tormera.Common
{
    public interface IResolvableValidationFailure : IValidationFailure
    {
        bool Resolve();
    }
}
