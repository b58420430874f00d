/*
 * Callback given a problem message and a default response; it returns whether to continue or to
 * cancel the operation.
 */
namespace Tormera.Common
{
    public delegate ProblemResponse ProblemHandler(string message, ProblemResponse defaultProblemResponse);
}
