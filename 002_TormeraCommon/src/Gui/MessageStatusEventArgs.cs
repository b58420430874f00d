using System.Windows.Forms;
namespace Tormera.Common.Gui
{
	/// <summary>
	/// This class extends the generic <see cref="StatusEventArgs"/> class to include 
	/// the ability to relay a dialog result back to the invoking delegate.
	/// </summary>
	public class MessageStatusEventArgs : StatusEventArgs
	{

#region properties

 		/// <summary>
		/// Sets or returns the caption to be displayed in the message.
		/// </summary>
		public string Caption { get; private set; }

		/// <summary>
        /// Sets or returns the dialog result.
		/// </summary>
        public DialogResult Result { get; set; }

		/// <summary>
		/// Sets or returns the buttons to be shown on the message box.
		/// </summary>
		public MessageBoxButtons Buttons { get; private set; }

		/// <summary>
		/// Sets or returns the message box icon.
		/// </summary>
		public MessageBoxIcon Icon { get; private set; }

#endregion
#region Constructor
		/// <summary>
        /// Constructor requires at least one parameter, the status message
		/// which would normally be displayed in the status bar.
		/// </summary>
		/// <param name="status">The status message to display</param>
		public MessageStatusEventArgs(string status, string caption, MessageBoxButtons buttons, DialogResult defaultResult, MessageBoxIcon icon = MessageBoxIcon.Information)
			: base(status)
		{
			Caption = caption;
			Buttons = buttons;
			Icon = icon;
			// Result starts as the supplied default, so the invoker gets a defined answer even if
			// no handler shows a dialog. It is the only property a handler can set, and a handler
			// writes the user's choice there.
			Result = defaultResult;
		}
#endregion


	}
}
