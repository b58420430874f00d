/*
 * Stores a file under an id when archiving and writes it back when restoring.
 */
namespace Tormera.Common
{
    public interface IArchiveContext
    {
        bool ArchiveFile(string id, string path);
        bool RestoreFile(string id, string path);
    }
}
