/*
 * Collection of archive-and-restore handlers that archives or restores through the current
 * context. It raises RestoreCompleted when a restore finishes.
 */
using System;
using System.Collections.Generic;

namespace Tormera.Common
{
    public interface IArchiveManager : ICollection<IArchiveAndRestoreHandler>
    {
        event EventHandler RestoreCompleted;

        bool Archive();

        bool Restore();

        IArchiveContext CurrentContext { get; set; }
    }
}
