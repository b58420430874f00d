/*
 * Contributes the File parameter's extension, dot included; with PrependDirectorySeparator off, an
 * outer handler appends it directly, so an outer name "500" becomes "500.TSF" rather than a
 * folder.
 */
using System.IO;
using Exortech.NetReflector;

namespace Tormera.Common.NameHandling
{
    /// <summary>
    /// Handler appending original extension to filename
    /// </summary>
    [ReflectorType("OriginalExtensionHandler")]
    public class OriginalExtensionNameHandler : NestedNameHandlerBase
    {
        public OriginalExtensionNameHandler() : base( null )
        {
            PrependDirectorySeparator = false;
        }

        protected override string LocalFileName(IParameterResolver parameters)
        {
            return Path.GetExtension(parameters.GetValue("File").ToString());
        }
    }
}
