using System.Drawing;
using System.Windows.Input;

namespace Tormera.Common.Gui
{
    /// <summary>
    /// The <see cref="IToolDetails"/> interface links a control with an image
    /// and a textual name on the list panel of the main GUI.
    /// </summary>
    /// <para>
    /// This interface provides support for the creation of a GUI that looks like
    /// Outlook or Encore.
    /// </para>
    /// <para>An obsolete, WinForms only command model is provided here, as well as
    /// the newer <see cref="ICommand"/> based mechanism.  Providing both allows
    /// backwards compatibility with add-ins that do not provide any WPF controls.</para>
    public interface IToolDetails
    {
        /// <summary>
        /// A stable key for the tool. Name can change, so Id is the reliable way to identify it.
        /// </summary>
        string Id { get; }
        /// <summary>
        /// Gets or sets the name of the tool to show in the list.
        /// </summary>
        string Name { get; set; }
        /// <summary>
        /// Gets or sets the image to separate from section to section.
        /// </summary>
        Image ToolImage { get; set; }
        /// <summary>
        /// Gets or sets the associated object with this tool details.
        /// </summary>
        object Tag { get; set; }
        /// <summary>
        /// A method that gets called when the tool image has been updated by the
        /// external source.  Subscribers may show the image, save to a file, etc.
        /// </summary>
        event System.EventHandler ImageChanged;
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="IToolDetails"/> is selected.
        /// </summary>
        /// <value><c>true</c> if selected; otherwise, <c>false</c>.</value>
        bool Selected { get; set; }

        /// <summary>
        /// The ICommand to use when this element is selected/chosen by the GUI.
        /// </summary>
        ICommand Command { get; }

        /// <summary>
        /// The command parameter to pass to <see cref="Command"/> when this element is chosen.
        /// </summary>
        /// <remarks>You may opt to simply provide a WPF view with a "DataContext" provided
        /// to avoid the necessity of using a command parameter.</remarks>
        object CommandParameter { get; set; }
    }
}
