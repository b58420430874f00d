/*
 * Restore hooks: prepare and complete methods, plus events raised before and after a restore.
 */
using System;

namespace Tormera.Common
{
    public interface IArchiveNotification
    {
        event EventHandler BeforeRestore;
        event EventHandler AfterRestore;

        void PrepareRestore();

        void RestoreComplete();
    }
}
