using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Tormera.Common.Conversion
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    internal class GrossWeightText
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal GrossWeightText()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Tormera.Common.Conversion.GrossWeightText", typeof(GrossWeightText).Assembly);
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

        internal static string ADRInternal
        {
            get { return ResourceManager.GetString("ADRInternal", resourceCulture); }
        }

        internal static string ConvertFromADRInternalToKIPS
        {
            get { return ResourceManager.GetString("ConvertFromADRInternalToKIPS", resourceCulture); }
        }

        internal static string ConvertFromADRInternalToTonnes
        {
            get { return ResourceManager.GetString("ConvertFromADRInternalToTonnes", resourceCulture); }
        }

        internal static string ConvertFromKIPSToADRInternal
        {
            get { return ResourceManager.GetString("ConvertFromKIPSToADRInternal", resourceCulture); }
        }

        internal static string ConvertFromKIPSToTonnes
        {
            get { return ResourceManager.GetString("ConvertFromKIPSToTonnes", resourceCulture); }
        }

        internal static string ConvertFromTonnesToADRInternal
        {
            get { return ResourceManager.GetString("ConvertFromTonnesToADRInternal", resourceCulture); }
        }

        internal static string ConvertFromTonnesToKIPS
        {
            get { return ResourceManager.GetString("ConvertFromTonnesToKIPS", resourceCulture); }
        }

        internal static string KIPS
        {
            get { return ResourceManager.GetString("KIPS", resourceCulture); }
        }

        internal static string ParseRegexp0
        {
            get { return ResourceManager.GetString("ParseRegexp0", resourceCulture); }
        }

        internal static string ParseRegexp1
        {
            get { return ResourceManager.GetString("ParseRegexp1", resourceCulture); }
        }

        internal static string ParseRegexp2
        {
            get { return ResourceManager.GetString("ParseRegexp2", resourceCulture); }
        }

        internal static string Tonnes
        {
            get { return ResourceManager.GetString("Tonnes", resourceCulture); }
        }
    }
}
