using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Tormera.Common.Conversion
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    internal class LengthText
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal LengthText()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Tormera.Common.Conversion.LengthText", typeof(LengthText).Assembly);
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

        internal static string ConvertFromFeetToMeters
        {
            get { return ResourceManager.GetString("ConvertFromFeetToMeters", resourceCulture); }
        }

        internal static string ConvertFromFeetToMillimeters
        {
            get { return ResourceManager.GetString("ConvertFromFeetToMillimeters", resourceCulture); }
        }

        internal static string ConvertFromMetersToFeet
        {
            get { return ResourceManager.GetString("ConvertFromMetersToFeet", resourceCulture); }
        }

        internal static string ConvertFromMetersToMillimeters
        {
            get { return ResourceManager.GetString("ConvertFromMetersToMillimeters", resourceCulture); }
        }

        internal static string ConvertFromMillimetersToFeet
        {
            get { return ResourceManager.GetString("ConvertFromMillimetersToFeet", resourceCulture); }
        }

        internal static string ConvertFromMillimetersToMeters
        {
            get { return ResourceManager.GetString("ConvertFromMillimetersToMeters", resourceCulture); }
        }

        internal static string Feet
        {
            get { return ResourceManager.GetString("Feet", resourceCulture); }
        }

        internal static string Meters
        {
            get { return ResourceManager.GetString("Meters", resourceCulture); }
        }

        internal static string Millimeters
        {
            get { return ResourceManager.GetString("Millimeters", resourceCulture); }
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
    }
}
