/*
 * Opens a column-selector dialog for a ColumnsSelectorDetails. When the dialog returns true, it
 * rebuilds ColumnOrderArray from the visibility the user chose.
 */
using System.Linq;
using Tormera.Common.Gui;
using Tormera.Common.WPF.Behaviors;
using Tormera.Common.WPF.Infrastructure.BehaviorsAndActions.Actions;
using Tormera.Common.WPF.ViewModel;

namespace Tormera.Common.WPF.Commands
{
    public class ShowColumnSelectorCommand : Common.Commands.WpfUiCommandBase<ColumnsSelectorDetails>
    {
        private readonly IDialogService _dialogService;

		public ShowColumnSelectorCommand(IDialogService dialogService)
        {
            _dialogService = dialogService;
        }

		protected override void ExecuteInternal(ColumnsSelectorDetails parameter)
		{
			var viewModel = new ColumnsSelectorViewModel();
			var columnOrder = new System.Collections.Generic.List<int>();

			viewModel.SetColumnsVisibility(parameter);

			// The existing order is copied first, so visible columns keep their positions. Newly
			// shown columns are added at the end and hidden ones are dropped. Example: [3, 1] with
			// column 2 shown and column 1 hidden becomes [3, 2].
			columnOrder.AddRange(parameter.ColumnOrderArray);

			IDialog dialog = _dialogService.GetDialogFor(viewModel);
			bool? result = dialog.ShowDialog();
			if (result == true)
			{
				foreach (ColumnDescriptor column in parameter.ColumnSource)
				{
					// Every column in ColumnSource needs an entry in ListGridColumns whose Name
					// equals its LocalizedColumnName. Without one, FirstOrDefault returns null.
					bool isVisible = viewModel.ListGridColumns.FirstOrDefault(x => x.Name == column.LocalizedColumnName).IsVisible;

					if (isVisible)
					{
						if (!columnOrder.Contains(column.Id))
							columnOrder.Add(column.Id);
					}
					else
					{
						if (columnOrder.Contains(column.Id))
							columnOrder.Remove(column.Id);
					}
				}
				// The old array is zeroed before it is replaced, so any other holder of that array
				// sees only zeros.
				System.Array.Clear(parameter.ColumnOrderArray, 0, parameter.ColumnOrderArray.Length);
				parameter.ColumnOrderArray = columnOrder.ToArray();
			}
		}

        public override string Text => Tormera.Common.WPF.Properties.Resources.ShowColumnSelectorCommand_Text;
        public override string ToolTip => Tormera.Common.WPF.Properties.Resources.ShowColumnSelectorCommand_ToolTip;
    }
   
}
