/*
 * Callback that receives the sender and the failure details and returns a boolean to its caller.
 */
namespace Tormera.Common
{
    public delegate bool ValidationFailureHandler(object sender, IValidationFailure failureDetails);
}
