/*
 * Supplies the caption text for the main window and the product icon.
 */
using System.Drawing;

namespace Tormera.Common.Gui
{
    public interface IProductBranding
    {
        string MainFormCaption { get; }
        Icon Icon { get; }
    }
}
