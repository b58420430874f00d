using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Tormera.Common
{
    /// <summary>
    /// Runs each phase on every handler with the current context. A phase stops at the first
    /// handler that fails; the complete phase always runs. True only if every call succeeded.
    /// </summary>
    public class ArchiveManager : Collection<IArchiveAndRestoreHandler>, IArchiveManager
    {
        public event EventHandler RestoreCompleted;

        public IArchiveContext CurrentContext { get; set; }

        public bool Archive()
        {
            var result = this.All(h => h.PrepareArchive(CurrentContext)) && this.All(h => h.Archive(CurrentContext));
            return this.All(h => h.ArchiveComplete(CurrentContext)) && result;
        }

        public bool Restore()
        {
            var result = this.All(h => h.PrepareRestore(CurrentContext)) && this.All(h => h.Restore(CurrentContext));
            result = this.All(h => h.RestoreComplete(CurrentContext)) && result;
            RestoreCompleted?.Invoke(this, EventArgs.Empty);
            return result;
        }
    }
}
