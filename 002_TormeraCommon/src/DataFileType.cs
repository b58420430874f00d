/*
 * Kinds of data file. Other is set to -1, so PerVehicle is 0 and the rest count up from there.
 */
namespace Tormera.Common
{
    public enum DataFileType
    {
        Other = -1,
        PerVehicle,
        Binned,
        Event,
        Log,
        Setup,
        Firmware,
        ClassTable,
        ClassTree,
        Command,
        Sig,
    }
}
