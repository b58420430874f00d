/*
 * Entry of a monitored list that exposes display text.
 */
namespace Tormera.Common
{
    public interface IMonitoredListEntry
    {
        string Text { get; }
    }
}
