/*
 * A help lookup that matches a location by exact, case-sensitive ordinal comparison and takes its
 * topic id from the wrapped provider.
 */
using System;
namespace Tormera.Common.Help
{
    public class MatchLocation : IHelpLookup, ITopicProvider
    {
        private readonly string _location;
        private readonly ITopicProvider _provider;

        public MatchLocation(string location, ITopicProvider provider)
        {
            _location = location;
            _provider = provider;
        }

        public string GetTopicId()
        {
            return _provider.GetTopicId();
        }

        public bool Matches(string location)
        {
            return location.Equals(_location, StringComparison.Ordinal);
        }
    }
}
