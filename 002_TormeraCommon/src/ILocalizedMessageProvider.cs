/*
 * Builds localized text for a translatable message, given inner content.
 */
namespace Tormera.Common
{
	public interface ILocalizedMessageProvider
	{
		string GetLocalizedMessageFor(ITranslatableMessage message, string innerContent);
	}
}
