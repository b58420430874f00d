namespace Tormera.Common.Conversion
{
    public enum LengthUnit
    {
        /// <summary>
        /// No qualifier for a length means millimeters.
        /// </summary>
        Millimeters,
        /// <summary>
        /// Feet and Meters are display choices.
        /// </summary>
        Feet,
        Meters,
    }
}
