/*
 * Handles moving from one data folder path to another.
 */
namespace Tormera.Common
{
    public interface IDataFolderChangeProcessor
    {
        void ChangeDataFolder(string from, string to);
    }
}
