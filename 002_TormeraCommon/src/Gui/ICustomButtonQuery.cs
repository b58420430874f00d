using System;
using System.Drawing;
using System.Windows.Forms;

namespace Tormera.Common.Gui
{
    /// <summary>
    /// <b>*Note that this interface comes from another connector product, which was deemed redundant with Tormera Connector and otherwise
    /// unobtainable/unusable in this context; thus it is now declared as Obsolete.</b>
    /// <see cref="ICustomButtonQuery"/> is a specialized <see cref="IMessageBox"/>
    /// that shows the <see cref="Buttons"/> in addition to the standard buttons.
    /// Use the <see cref="Add(CustomQueryButton[])"/> method to add buttons.
    /// </summary>
    /// <remarks>If you define a yes, no, cancel -- plus a whole host of additional
    /// buttons to control the system, it can be very difficult to explain what each specific
    /// button does without specific icons and such.
    /// This extension handles the difficult part of rendering the buttons.  To
    /// use it, you simply call the methods to add specific buttons with the specific
    /// image and text that you want. </remarks>
    [Obsolete("In the context of a WPF application, use the ShowCustomQueryCommand")]
    public interface ICustomButtonQuery
    {
        /// <summary>
        /// Adds the specified <paramref name="buttons"/>.
        /// </summary>
        /// <param name="buttons">The buttons to add.</param>
        void Add(params CustomQueryButton[] buttons);
        /// <summary>
        /// Gets the buttons shown in addition to the standard buttons.
        /// </summary>
        /// <value>The buttons.</value>
        Button[] Buttons { get; }
        /// <summary>
        /// Gets or sets the caption of the window.
        /// </summary>
        /// <value>The caption.</value>
        string Caption { get; set; }
        /// <summary>
        /// Gets or sets the icon.
        /// </summary>
        /// <value>The icon.</value>
        Icon Icon { get; set; }
        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        /// <value>The message.</value>
        string Message { get; set; }
        /// <summary>
        /// Sets the standard buttons. (<see cref="Yes"/>, <see cref="No"/>, <see cref="OK"/>, <see cref="Cancel"/>)
        /// </summary>
        /// <param name="buttons">The combination of <see cref="Buttons"/> you want to display.</param>
        /// <returns><see langword="true"/> if already exists otherwise <see langword="false"/>.</returns>
        bool SetStandardButtons(MessageBoxButtons buttons);
        /// <summary>
        /// Shows the dialog with specified buttons.
        /// </summary>
        /// <returns>One of the <see cref="DialogResult"/> values.</returns>
        DialogResult ShowDialog();
        /// <summary>
        /// Shows the dialog with specified buttons.
        /// </summary>
        /// <param name="owner">Top level window that owns the message box.</param>
        /// <returns>One of the <see cref="DialogResult"/> values.</returns>
        /// <remarks>Calling this version of ShowDialog is handy for GUI systems like Microsoft
        /// WinForms that require special calls to get the proper behavior.  Specifically,
        /// making the calling code pend on a user selecting a specific button from a form
        /// usually means having to pass the owner form, so that the .NET Framework doesn't call
        /// EndDialog prematurely to force the runtime to behave correctly in response to the state
        /// of the custom button query.</remarks>
        
        DialogResult ShowDialog(IWin32Window owner);
        /// <summary>
        /// Shows the dialog with specified buttons.
        /// </summary>
        /// <param name="message">The message text.</param>
        /// <param name="caption">The caption text.</param>
        /// <param name="buttons">The combination of <see cref="Buttons"/> you want to display.</param>
        /// <param name="icon">Message level icon.</param>
        /// <returns>One of the <see cref="DialogResult"/> values.</returns>
        DialogResult Show(string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon);
        /// <summary>
        /// Shows the dialog with specified buttons.
        /// </summary>
        /// <param name="message">The message text.</param>
        /// <param name="caption">The caption text.</param>
        /// <param name="icon">Message level icon.</param>
        /// <param name="buttons">The combination of <see cref="Buttons"/> you want to display.</param>
        /// <returns>One of the <see cref="DialogResult"/> values.</returns>
        DialogResult Show(string message, string caption, MessageBoxIcon icon, params CustomQueryButton[] buttons);
    }
}
