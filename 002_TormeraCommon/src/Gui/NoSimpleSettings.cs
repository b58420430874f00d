using System.Windows.Forms;

namespace Tormera.Common.Gui
{
	/// <summary>
	/// This control is used for plugins that don't need a control on the setup page.
	/// </summary>
	public partial class NoSimpleSettings : UserControl
	{
		/// <summary>
		/// The label text and layout come from this control's resource file.
		/// </summary>
		public NoSimpleSettings()
		{
			InitializeComponent();
		}
	}
}
