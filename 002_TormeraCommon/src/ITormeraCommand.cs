/*
 * Command that executes with a parameter and can be asked to abort. It carries a parent command,
 * task info, and a cancellation token source that can be set.
 */
using System.Threading;

namespace Tormera.Common
{
    public interface ITormeraCommand
    {
        #region Methods

        void Execute(object parameter);

        void RequestAbort();

        #endregion //Methods

        ITormeraCommand Parent { get; set; }
        bool AbortRequested { get; }
        TaskInfo Info { get; set; }
        CancellationTokenSource CancellationTokenSource { get; set; }
    }
}
