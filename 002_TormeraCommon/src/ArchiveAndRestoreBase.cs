namespace Tormera.Common
{
    /// <summary>
    /// Archive handler whose prepare and complete phases succeed without doing anything; a handler
    /// overrides only the phases it needs.
    /// </summary>
    public abstract class ArchiveAndRestoreBase : IArchiveAndRestoreHandler
    {
        public virtual bool PrepareArchive(IArchiveContext context) => true;
        public abstract bool Archive(IArchiveContext context);
        public virtual bool ArchiveComplete(IArchiveContext context) => true;
        public virtual bool PrepareRestore(IArchiveContext context) => true;
        public abstract bool Restore(IArchiveContext context);
        public virtual bool RestoreComplete(IArchiveContext context) => true;
    }
}
