/*
 * Stream that can dump its current data and report success.
 */
namespace Tormera.Common
{
    public interface IEnhancedStream
    {
        bool DumpCurrentData();
    }
}
