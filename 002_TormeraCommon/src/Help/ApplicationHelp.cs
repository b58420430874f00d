/*
 * Opens help at the topic that fits the navigator's current location. Topics are registered
 * through the fluent ForLocation and ForLocationStarting expressions. Exact locations go into a
 * dictionary, and every other kind of lookup goes into an ordered list. At show time the
 * dictionary is tried first, then the first matching custom lookup, and finally the default topic.
 * Every topic opens in the same default file through the Launcher delegate.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using log4net;
using Tormera.Common.Gui;

namespace Tormera.Common.Help
{
    /// <summary>
    /// Class to handle evoking the context-sensitive help for the GUI.
    /// </summary>
    public class ApplicationHelp : IApplicationHelp, IApplicationHelpInternal
    {
        private readonly string _defaultFile;
        private readonly string _defaultTopicId;
        /// <summary>
        /// Maps exact locations to topic ids.
        /// </summary>
        private readonly Dictionary<string, string> _lookup = new Dictionary<string, string>();
        /// <summary>
        /// These lookups are checked in the order they were added and the first match wins, so a
        /// broad prefix registered early hides narrower ones registered after it.
        /// </summary>
        private readonly List<IHelpLookup> _customLookup = new List<IHelpLookup>();

        private readonly ILog _logger = LogManager.GetLogger(typeof(ApplicationHelp));

        public delegate void ShowHelpTopic(string file, string topicId);
        /// <summary>
        /// The launch step can be replaced from within the assembly. By default it calls WinForms
        /// Help.ShowHelp with a topic id.
        /// </summary>
        internal ShowHelpTopic Launcher { get; set; }

        public ApplicationHelp(string defaultFile, string defaultTopicId)
        {
            _defaultFile = defaultFile;
            _defaultTopicId = defaultTopicId;
            Launcher = (f, t) =>
                           {
                               _logger.DebugFormat("Attempting to launch help file {0} and open topic {1}", f, t);
                               System.Windows.Forms.Help.ShowHelp(null, f, HelpNavigator.TopicId, t);
                           };
        }

        /// <summary>
        /// In order to include context-sensitive help, a navigator must be specified.
        /// </summary>
        public INavigable? Navigator { get; set; }

        /// <summary>
        /// Shows the context-sensitive help.
        /// </summary>
        public void Show()
        {
            // Without a Navigator or a location (before the first navigation), or with no match for
            // the location, the default topic is used.
            string? topicId = null;
            if (Navigator?.CurrentLocation != null)
            {
                topicId = GetTopicIdForLocation(Navigator.CurrentLocation);
            }
            if (string.IsNullOrEmpty(topicId)) topicId = _defaultTopicId;
            // The file is always the default one, and only the topic id depends on the location.
            Launcher(_defaultFile, topicId);
        }

        internal string GetTopicIdForLocation(string location)
        {
            // An empty result means there is no exact entry. A topic registered as an empty string
            // also falls through to the custom lookups.
            string result = Core.DictionaryExtensions.GetValueOrDefault(_lookup, location, string.Empty, false);
            if (string.IsNullOrEmpty(result))
            {
                _logger.DebugFormat("Unable to find simple topic for location \"{0}\"", location);
                // Example: after ForLocationStarting("Settings").UseTopic("T1"), the location
                // "Settings/Network" has no exact entry, so the prefix lookup matches it and
                // returns "T1".
                var lookup = _customLookup.FirstOrDefault(a => a.Matches(location));
                if (lookup != null)
                {
                    _logger.Debug("Found custom topic lookup.");
                    result = lookup.GetTopicId();
                }
            }
            return result;
        }

        public ApplicationHelpExpression ForLocation(string location)
        {
            // Each call starts a fresh expression, so settings from one chain do not carry into
            // the next.
            return new ApplicationHelpExpression(this).Location(location);
        }

        public ApplicationHelpExpression ForLocationStarting(string location)
        {
            return new ApplicationHelpExpression(this).LocationStartingWith(location);
        }
        public void AddSimpleLookup(string location, string topic)
        {
            // Dictionary.Add throws ArgumentException if the same location is registered twice.
            _lookup.Add(location, topic);
        }

        public void AddCustomLookup(IHelpLookup lookup)
        {
            _customLookup.Add(lookup);
        }
    }
}
