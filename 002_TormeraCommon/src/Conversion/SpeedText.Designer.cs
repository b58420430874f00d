using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Tormera.Common.Conversion
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    internal class SpeedText
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal SpeedText()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Tormera.Common.Conversion.SpeedText", typeof(SpeedText).Assembly);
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

        internal static string ConvertFromKilometersPerHourToMilesPerHour
        {
            get { return ResourceManager.GetString("ConvertFromKilometersPerHourToMilesPerHour", resourceCulture); }
        }

        internal static string ConvertFromKilometersPerHourToMillimetersPerSecond
        {
            get { return ResourceManager.GetString("ConvertFromKilometersPerHourToMillimetersPerSecond", resourceCulture); }
        }

        internal static string ConvertFromMilesPerHourToKilometersPerHour
        {
            get { return ResourceManager.GetString("ConvertFromMilesPerHourToKilometersPerHour", resourceCulture); }
        }

        internal static string ConvertFromMilesPerHourToMillimetersPerSecond
        {
            get { return ResourceManager.GetString("ConvertFromMilesPerHourToMillimetersPerSecond", resourceCulture); }
        }

        internal static string ConvertFromMillimetersPerSecondToKilometersPerHour
        {
            get { return ResourceManager.GetString("ConvertFromMillimetersPerSecondToKilometersPerHour", resourceCulture); }
        }

        internal static string ConvertFromMillimetersPerSecondToMilesPerHour
        {
            get { return ResourceManager.GetString("ConvertFromMillimetersPerSecondToMilesPerHour", resourceCulture); }
        }

        internal static string KilometersPerHour
        {
            get { return ResourceManager.GetString("KilometersPerHour", resourceCulture); }
        }

        internal static string MilesPerHour
        {
            get { return ResourceManager.GetString("MilesPerHour", resourceCulture); }
        }

        internal static string MillimetersPerSecond
        {
            get { return ResourceManager.GetString("MillimetersPerSecond", resourceCulture); }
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
