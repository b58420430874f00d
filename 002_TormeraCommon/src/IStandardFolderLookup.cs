/*
 * Resolves a StandardFolder to its path or to its lookup object.
 */
namespace Tormera.Common
{
    public interface IStandardFolderLookup
    {
        string GetStandardFolderPath(StandardFolder folder);

        FolderLookupBase GetValue(StandardFolder folder);
    }
}
