/*
 * Tests unit conversion, localization of enums and of property-grid entries, message lookup,
 * compass text and the settings-control attribute. The constructor fixes both cultures to
 * invariant so numbers and texts compare the same on any machine; xUnit creates a new instance for
 * every fact, so this runs before each one. The types after the test class are fixtures: a
 * settings object with localized attributes, a flags enum, the control the display attribute names
 * and a message provider that one fact registers in the container.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Resources;
using Tormera.Common.Conversion;
using Tormera.Common.Converters;
using Tormera.Common.Gui;
using Tormera.Common.Localization;
using Tormera.Common.Messages;
using Xunit;

namespace Tormera.Common.Tests
{
    public class UnitsTests
    {
        public UnitsTests()
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
        }

        [Fact]
        public void UnitsConvertStoredValuesToDisplayAndBack()
        {
            var length = new Length();
            // Trace: 10 ft is 3048 stored and 2.5 m is 2500; 3048 shows as 10.0 ft when asked for
            // one decimal.
            Assert.Equal(3048m, length.Parse("10 ft"));
            Assert.Equal(2500m, length.Parse("2.5 m"));
            Assert.Equal("10.0 ft", length.ToString(3048m, true, 1));
            // Feet show one decimal unless told otherwise.
            Assert.Equal("3.3 ft", length.ToString(1000m, true));
            // With metres as the display unit and no decimals given, 3048 shows as 3.05.
            length.DefaultExternalUnit = LengthUnit.Meters;
            Assert.Equal("3.05 m", length.ToString(3048m, true));

            var speed = new Speed();
            // 60 mph is stored as 26822.4, which is 447.04 per mph. In km/h the same value shows
            // as 96.56.
            Assert.Equal(26822.4m, speed.Parse("60 mph"));
            speed.DefaultExternalUnit = SpeedUnit.KilometersPerHour;
            Assert.Equal("96.56 km/h", speed.ToString(26822.4m, true));

            // Trace: 1 T is stored as 2000, and 2000 shows as 2.205 KIPS to three decimals. Gross
            // weight uses another scale, on which 1 t is 250.
            Assert.Equal(2000m, new Weight().Parse("1 T"));
            Assert.Equal("2.205 KIPS", new Weight().ToString(2000m, true, 3));
            Assert.Equal(250m, new GrossWeight().Parse("1 t"));

            // Offset(1) shifts by one: stored 0 shows as 1, and 1 parses back to 0.
            Assert.Equal("1", new Offset(1).ToString(0m));
            Assert.Equal(0m, new Offset(1).Parse("1"));
            // The null converter gives 12.6 as the whole number 13 when passed -1 decimals.
            Assert.Equal("13", new NullUnitConverter().ToString(12.6m, false, -1));
            // Text that does not parse throws InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => new Length().Parse("ten feet"));
        }

        [Fact]
        public void ConverterParameterTablesScaleToTheChosenUnit()
        {
            // Display value = stored * Numerator / Denominator; for example, 3048 on the feet
            // table gives 10.
            decimal Scaled(ConverterParameterBase p, int stored) => (decimal)stored * p.Numerator / p.Denominator;

            // Stored lengths are millimetres, net weights half-kilograms.
            Assert.Equal(10m, Scaled(LengthConverterParameter.Feet, 3048));
            Assert.Equal(3.048m, Scaled(LengthConverterParameter.Meters, 3048));
            // 2000 half-kilograms is 1000 kg, about 2204.6 lb.
            Assert.Equal(2204.6m, Math.Round(Scaled(WeightConverterParameter.Pounds, 2000), 1));
            Assert.Equal(1000m, Scaled(WeightConverterParameter.HalfKilogram, 2000) / 2);
            // km/h is 1.609344 times mph, whatever the stored speed unit.
            Assert.Equal(1.61m, Math.Round(Scaled(SpeedConverterParameter.KilometersPerHour, 1000) / Scaled(SpeedConverterParameter.MilesPerHour, 1000), 2));

            // The settings view model picks an option by the unit's enum name.
            Assert.Same(SpeedConverterParameter.KilometersPerHourWithUnits,
                SpeedConverterParameter.SpeedOptions.First(p => p.Key == SpeedUnit.KilometersPerHour.ToString()).WithUnits);
            Assert.Same(LengthConverterParameter.MetersWithUnits,
                LengthConverterParameter.LengthOptions.First(p => p.Key == LengthUnit.Meters.ToString()).WithUnits);
            // mph is expected as the application's default speed option.
            Assert.Same(SpeedConverterParameter.MilesPerHour, SpeedConverterParameter.ApplicationDefaults.WithoutUnits);
        }

        [Fact]
        public void EnumsAndPropertyGridAreShownLocalized()
        {
            // DataFileType is resolved through the common resources, while Sides uses a resource
            // table in this test assembly. A flags value joins the names of its parts with a
            // comma.
            Assert.Equal("Per vehicle", new EnumLocalizer<DataFileType>(CommonResources.ResourceManager).GetLocalName(DataFileType.PerVehicle));
            var sides = new EnumLocalizer<Sides>(new ResourceManager("Tormera.Common.Tests.UnitsTestSettingsText", typeof(UnitsTests).Assembly));
            Assert.Equal("Left side, Top", sides.GetLocalName(Sides.Left | Sides.Top));
            // StatusLevel's type converter gives Fatal error for FatalError.
            Assert.Equal("Fatal error", TypeDescriptor.GetConverter(typeof(StatusLevel)).ConvertToString(StatusLevel.FatalError));

            // BaudRate carries only a category attribute, yet its display name and description are
            // expected from the localized texts as well.
            var baudRate = TypeDescriptor.GetProperties(new UnitsTestSettings())["BaudRate"];
            Assert.Equal("Baud rate", baudRate.DisplayName);
            Assert.Equal("Speed of the serial line in bits per second.", baudRate.Description);
            Assert.Equal("Serial", baudRate.Category);
        }

        [Fact]
        public void LocalizedPropertyNameIsUsedWithoutATable()
        {
            var port = TypeDescriptor.GetProperties(new UnitsTestSettings())["Port"];
            Assert.Equal("TCP port", port.DisplayName);
            Assert.Equal("Port the station listens on.", port.Description);
            Assert.Equal("Network", port.Category);
        }

        [Fact]
        public void ValidationMessageIsLocalizedByItsSourceProvider()
        {
            // Failures from the Tormera.UnitsTest source are expected to be formatted by this
            // provider. The registration stays in the shared container.
            ObjectFactory.Container.Configure(c => c.For<ILocalizedMessageProvider>().Add<UnitsTestMessages>().Named("UnitsTest"));

            // Parameters fill {0}, and Error severity maps to StatusLevel.Error. An id the
            // provider lacks gives the Unknown message text.
            var failure = new LoggableValidationFailure("Tormera.UnitsTest", "PortInUse", ValidationFailureSeverity.Error) { Parameters = "8080" };
            Assert.Equal("Port 8080 is in use.", failure.Message);
            Assert.Equal(StatusLevel.Error, failure.Level);
            Assert.Equal("Unknown message : Other", new LoggableValidationFailure("Tormera.UnitsTest", "Other", ValidationFailureSeverity.Warning).Message);
        }

        [Fact]
        public void HeadingIsShownAsCompassPoint()
        {
            // 100 degrees is nearest east and 350 nearest north; a negative heading means not set.
            Assert.Equal("E", new DirectionText(100).Text);
            Assert.Equal("N", new DirectionText(350).Text);
            Assert.Equal("Not set", new DirectionText(-1).Text);
        }

        [Fact]
        public void SettingsControlIsLoadedFromTheAssemblyTheAttributeNames()
        {
            var settings = new UnitsTestSettings();
            // The attribute names the control by its full type name. GetSimpleGui is expected to
            // create the control once and return the same instance afterwards, and
            // UpdateGuiWithSettings hands the settings object to it.
            var attribute = QuixoteDisplayAttribute.GetDisplayAttribute(settings);
            var control = attribute.GetSimpleGui();
            attribute.UpdateGuiWithSettings(control, settings);

            Assert.Same(settings, Assert.IsType<UnitsTestSettingsControl>(control).SettingsObject);
            Assert.Same(control, attribute.GetSimpleGui());
        }
    }

    /// <summary>
    /// The full name of the control class that the display attribute loads.
    /// </summary>
    [QuixoteDisplay("Tormera.Common.Tests.UnitsTestSettingsControl")]
    public class UnitsTestSettings : GlobalizedObjectBase
    {
        /// <summary>
        /// LocalizedProperty gives the resource keys PortName and PortHelp for Port's display name
        /// and description.
        /// </summary>
        [LocalizedCategory(typeof(LocalizedCategoryAttribute), "Network")]
        [LocalizedProperty("PortName", Description = "PortHelp")]
        public int Port { get; set; } = 8080;

        [LocalizedCategory(typeof(LocalizedCategoryAttribute), "Serial")]
        public int BaudRate { get; set; } = 9600;

        public StatusLevel Level { get; set; } = StatusLevel.FatalError;
    }

    [Flags]
    public enum Sides
    {
        /// <summary>
        /// Powers of two, so Left | Top holds both flags.
        /// </summary>
        Left = 1,
        Top = 2
    }

    public class UnitsTestSettingsControl : ISettingsControl
    {
        /// <summary>
        /// Filled by UpdateGuiWithSettings in the fact above.
        /// </summary>
        public object SettingsObject { get; set; }
    }

    public class UnitsTestMessages : LocalizedMessageProviderBase
    {
        public UnitsTestMessages()
        {
            // The format string is keyed by message id; {0} takes the failure's Parameters.
            Messages["PortInUse"] = "Port {0} is in use.";
        }
    }
}
