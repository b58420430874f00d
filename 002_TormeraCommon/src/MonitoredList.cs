/*
 * Bindable list of monitored entries that raises change events and carries a name, defaulting to
 * MonitoredList.
 */
using System.ComponentModel;

namespace Tormera.Common {
    public class MonitoredList : BindingList<IMonitoredListEntry>, IMonitoredList {

        public MonitoredList() : this("MonitoredList") {
        }

        public MonitoredList(string name) {
            ListName = name;
        }

        public string ListName { get; private set; }
    }
}
