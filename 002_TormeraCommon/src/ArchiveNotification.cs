/*
 * Turns restore phase calls into events, with this object as sender and empty arguments; a call
 * with no listeners does nothing.
 */
using System;

namespace Tormera.Common
{
    /// <summary>
    /// Raises BeforeRestore on PrepareRestore and AfterRestore on RestoreComplete.
    /// </summary>
    public class ArchiveNotification : IArchiveNotification
    {
        public event EventHandler BeforeRestore;
        public event EventHandler AfterRestore;

        public void PrepareRestore()
        {
            BeforeRestore?.Invoke(this, EventArgs.Empty);
        }

        public void RestoreComplete()
        {
            AfterRestore?.Invoke(this, EventArgs.Empty);
        }
    }
}
