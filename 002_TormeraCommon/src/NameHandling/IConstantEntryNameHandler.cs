/*
 * A nested name handler that also carries a settable local name.
 */
using Exortech.NetReflector;

namespace Tormera.Common.NameHandling
{
    public interface IConstantEntryNameHandler : INestedNameHandler
    {
        string LocalName { get; set; }
    }
}
