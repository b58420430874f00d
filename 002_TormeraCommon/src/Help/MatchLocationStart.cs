/*
 * A help lookup that matches any location beginning with the stored prefix, compared ordinally
 * with case. For example, "Tools" matches both "Tools/Options" and "ToolsX", and an empty prefix
 * matches every location.
 */
using System;
namespace Tormera.Common.Help
{
    public class MatchLocationStart : IHelpLookup, ITopicProvider
    {
        private readonly string _location;

        public MatchLocationStart(string location, ITopicProvider provider)
        {
            _location = location;
            TopicProvider = provider;
        }

        internal ITopicProvider TopicProvider { get; private set; }

        public string GetTopicId()
        {
            return TopicProvider.GetTopicId();
        }

        public bool Matches(string location)
        {
            return location.StartsWith(_location, StringComparison.Ordinal);
        }
    }
}
