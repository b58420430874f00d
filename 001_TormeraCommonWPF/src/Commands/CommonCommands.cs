/*
 * Shared command instances for views and code. ShowColumnSortDialogCommand is resolved from
 * StructureMap's ObjectFactory on every read, while the fields are created once when the class is
 * first used.
 */
using StructureMap;

namespace Tormera.Common.WPF.Commands
{
    public static class CommonCommands
    {
        public static ShowColumnSortDialogCommand ShowColumnSortDialogCommand => ObjectFactory.GetInstance<ShowColumnSortDialogCommand>();
        /// <summary>
        /// Built with no dialog, so it closes whichever IDialog is passed as the parameter.
        /// </summary>
        public static readonly CloseDialogCommand CloseDialog = new CloseDialogCommand(null);
        public static readonly IShowFileSaveDialog ShowSaveFileDialog = new ShowFileSaveDialog();

        public static readonly ApplyColumnSelectionCommand ApplyColumnSelection = ObjectFactory.GetInstance<ApplyColumnSelectionCommand>();
    }
}
