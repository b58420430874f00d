namespace Tormera.Common.Conversion
{
    public enum SpeedUnit
    {
        /// <summary>
        /// No qualifier for a speed means millimeters per second.
        /// </summary>
        MillimetersPerSecond,
        /// <summary>
        /// The other units are display conversions.
        /// </summary>
        MilesPerHour,
        KilometersPerHour
    }
}
