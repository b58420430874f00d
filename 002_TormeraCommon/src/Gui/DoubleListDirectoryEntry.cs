/*
 * Pairs a display caption, which ToString returns so list controls show it, with the INameHandler
 * it belongs to.
 */
namespace Tormera.Common.Gui
{
	/// <summary>
	/// Describes an item in the IMonitoredList
	/// </summary>
	public class DoubleListDirectoryEntry : IMonitoredListEntry
	{
		public DoubleListDirectoryEntry(string caption, INameHandler handler)
		{
			Text = caption;
			NameHandler = handler;
		}
		public string Text { get; private set; }
		public override string ToString()
		{
			return Text;
		}
		public INameHandler NameHandler { get; private set; }
	}
}
