/*
 * A topic provider that also decides whether it matches a given location.
 */
namespace Tormera.Common.Help
{
    public interface IHelpLookup : ITopicProvider
    {
        bool Matches(string location);
    }
}
