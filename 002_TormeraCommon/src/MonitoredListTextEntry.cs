/*
 * Monitored-list entry holding fixed text, set once at construction and returned by ToString for
 * display.
 */
namespace Tormera.Common {
    public class MonitoredListTextEntry : IMonitoredListEntry {

        public MonitoredListTextEntry (string text) {
            Text = text;
        }

        public string Text {get; private set;}

        public override string ToString() {
            return Text;
        }
    }
}
