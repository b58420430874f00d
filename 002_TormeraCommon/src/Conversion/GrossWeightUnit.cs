/*
 * Lists the units in which a gross weight can be expressed.
 */
namespace Tormera.Common.Conversion
{
    public enum GrossWeightUnit
    {
        ADRInternal,
        KIPS,
        Tonnes
    }
}
