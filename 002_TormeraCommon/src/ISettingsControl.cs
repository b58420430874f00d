/*
 * Control that is bound to a settings object.
 */
namespace Tormera.Common
{
    public interface ISettingsControl
    {
        object SettingsObject { get; set; }
    }
}
