/*
 * Callback that receives a loaded file as an object and returns a bool.
 */
namespace Tormera.Common
{
    public delegate bool FileLoaderDelegate(object file);
}
