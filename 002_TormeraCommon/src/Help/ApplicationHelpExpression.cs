/*
 * Fluent builder for a single help registration. First choose the location with Location or
 * LocationStartingWith, then finish with UseTopic or UseTopicProvider. An exact topic id goes to
 * the simple dictionary, while prefix matches and topic providers become custom lookups.
 */
namespace Tormera.Common.Help
{
    public class ApplicationHelpExpression
    {
        private readonly IApplicationHelpInternal _help;
        /// <summary>
        /// Must be set by Location or LocationStartingWith before UseTopic or UseTopicProvider is
        /// called.
        /// </summary>
        private string _location = null!;
        private bool _matchStart = false;

        internal ApplicationHelpExpression(IApplicationHelpInternal help)
        {
            _help = help;
        }

        public void UseTopic(string topicId)
        {
            if (_matchStart)
            {
                _help.AddCustomLookup(new MatchLocationStart(_location, new SimpleTopicProvider(topicId)));
            }
            else
            {
                _help.AddSimpleLookup(_location, topicId);
            }
        }

        public ApplicationHelpExpression Location(string location)
        {
            _location = location;
            return this;
        }

        public ApplicationHelpExpression LocationStartingWith(string location)
        {
            _location = location;
            // This flag is never cleared, so calling Location later on the same expression still
            // registers a prefix match.
            _matchStart = true;
            return this;
        }

        public void UseTopicProvider(ITopicProvider provider)
        {
            IHelpLookup lookup = _matchStart
                                     ? new MatchLocationStart(_location, provider)
                                     : new MatchLocation(_location, provider);
            _help.AddCustomLookup(lookup);
        }
    }
}
