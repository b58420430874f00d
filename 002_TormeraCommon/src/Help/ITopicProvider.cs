/*
 * Returns a topic id string through one parameterless call.
 */
namespace Tormera.Common.Help
{
    public interface ITopicProvider
    {
        string GetTopicId();
    }
}
