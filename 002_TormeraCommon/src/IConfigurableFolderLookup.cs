/*
 * A folder lookup whose path can be set from outside.
 */
namespace Tormera.Common
{
    public interface IConfigurableFolderLookup
    {
        void SetPath(string value);
    }
}
