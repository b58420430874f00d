using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Tormera.Common.Conversion
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    internal class UnitsBaseText
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal UnitsBaseText()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Tormera.Common.Conversion.UnitsBaseText", typeof(UnitsBaseText).Assembly);
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string Unsupported
        {
            get { return ResourceManager.GetString("Unsupported", resourceCulture); }
        }
    }
}
