/*
 * Contributes the File parameter's leaf name with its extension, dropping any directory part, so
 * "in\a.tsf" gives "a.tsf"; outer handlers place it after a separator by default.
 */
using System.IO;
using Exortech.NetReflector;
using Tormera.Common.Properties;

namespace Tormera.Common.NameHandling
{
    /// <summary>
    /// Handler naming filename as original, including its extension.
    /// </summary>
    [ReflectorType("OriginalNameHandler")]
    public class OriginalNameHandler : NestedNameHandlerBase
    {
        protected override string LocalFileName(IParameterResolver parameters)
        {
            return Path.GetFileName(parameters.GetValue("File").ToString());
        }

        public OriginalNameHandler() : base(null)
        {
        }
    }
}
