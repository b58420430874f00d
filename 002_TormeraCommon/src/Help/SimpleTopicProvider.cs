/*
 * A topic provider that returns the fixed topic id it was given.
 */
namespace Tormera.Common.Help
{
    public class SimpleTopicProvider : ITopicProvider
    {
        private readonly string _topicId;

        public SimpleTopicProvider(string topicId)
        {
            _topicId = topicId;
        }

        public string GetTopicId()
        {
            return _topicId;
        }
    }
}
