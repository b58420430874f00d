/*
 * Archive and restore steps, each taking the shared context and returning a bool: prepare,
 * perform, then complete.
 */
namespace Tormera.Common
{
    public interface IArchiveAndRestoreHandler
    {
        bool PrepareArchive(IArchiveContext context);
        bool Archive(IArchiveContext context);
        bool ArchiveComplete(IArchiveContext context);
        bool PrepareRestore(IArchiveContext context);
        bool Restore(IArchiveContext context);
        bool RestoreComplete(IArchiveContext context);
    }
}
