/*
 * Pairs an enum value with its localized name, which ToString returns for display.
 */
namespace Tormera.Common.Localization
{
	public class LocalizedEnumItem<TEnum>
	{
		/// <summary>
		/// Created only within this assembly.
		/// </summary>
		internal LocalizedEnumItem(TEnum newVal, string localizedName)
		{
			Value = newVal;
			LocalName = localizedName;
		}

		public TEnum Value { get; private set; }

		public string LocalName { get; private set; }

		public override string ToString()
		{
			return LocalName;
		}
	}
}
