/*
 * A name handler that wraps an inner handler, and both of its settings are optional NetReflector
 * properties.
 */
using System.ComponentModel;
using Exortech.NetReflector;

namespace Tormera.Common.NameHandling
{
    public interface INestedNameHandler : INameHandler
    {
        /// <summary>
        /// DefaultValue only describes the default; the attribute does not assign that value to the
        /// property.
        /// </summary>
        [ReflectorProperty(@"PrependDirectorySeparator", Required=false)]
        [DefaultValue(true)]
        bool PrependDirectorySeparator { get; set; }

        [ReflectorProperty(@"InnerHandler", InstanceTypeKey = "Type", Required = false)]
        [DefaultValue(null)]
        INameHandler InnerHandler { get; set; }
    }
}
