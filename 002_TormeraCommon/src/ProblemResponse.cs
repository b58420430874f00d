/*
 * The two choices a problem handler can return: continue, or cancel the operation.
 */
namespace Tormera.Common
{
    public enum ProblemResponse
    {
        Continue,
        CancelOperation
    }
}
