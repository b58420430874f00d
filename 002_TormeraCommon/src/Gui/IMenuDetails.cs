using System.Collections.Generic;
using System.Windows.Input;

namespace Tormera.Common.Gui
{
    /// <summary>
    /// A menu entry with an Id that FindMenu can find and optional child Items.
    /// </summary>
    public interface IMenuDetails
    {
        string Id { get; }
        string Caption { get; }
        string ToolTip { get; }
        /// <summary>
        /// Child entries. An entry that has children is a submenu.
        /// </summary>
        IEnumerable<IMenuDetails> Items { get; }
        /// <summary>
        /// The ICommand for when the item is clicked on.
        /// </summary>
        ICommand OnClickCommand { get; }

        /// <summary>
        /// The command parameters for the <see cref="OnClickCommand"/> provided.  Nullable.
        /// </summary>
        /// <remarks>If this is not populated, you will need command parameters to invoke
        /// this command when this menu item is clicked on.</remarks>
        object OnClickCommandParameter { get; set; }

        /// <summary>
        /// Add a child MenuItem
        /// </summary>
        /// <param name="menuDetails"></param>
        void AddChild(MenuDetails menuDetails);
    }
}
