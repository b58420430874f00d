/*
 * Copies settings from or to another object and reports success.
 */
namespace Tormera.Common
{
    public interface ISettingsObject
    {
		bool CopySettingsFrom(object source);
		bool CopySettingsTo(object destination);
    }
}
