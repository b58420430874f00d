/*
 * Loads a named file through a callback; it has an identifier and a file-dialog filter string.
 */
namespace Tormera.Common
{
    public interface IFileLoader
    {
        bool Load(string filename, FileLoaderDelegate callback);

        string Identifier { get; }
        string FilterString { get; }
    }
}
