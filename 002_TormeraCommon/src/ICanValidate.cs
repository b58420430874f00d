/*
 * Runs validation against a context, passing any failures to the given handler.
 */
namespace Tormera.Common
{
    public interface ICanValidate
    {
        bool PerformValidation(ValidationFailureHandler failureHandler, IContext validationContext);
    }
}
