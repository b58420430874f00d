namespace Tormera.Common
{
    /// <summary>
    /// Values of the LocationType discriminator column of the Location table.
    /// </summary>
    public enum StandardLocationType
    {
        Unknown = 0,
        SpecialLocation = 1
    }
}
