/*
 * Bindable list that also exposes a name for the list.
 */
using System.ComponentModel;

namespace Tormera.Common
{
    public interface IMonitoredList : IBindingList
    {
        #region Properties

        string ListName { get; }

        #endregion //Properties
    }
}
