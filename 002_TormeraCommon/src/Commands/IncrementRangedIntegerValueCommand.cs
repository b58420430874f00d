/*
 * Steps a ranged integer view model up by its ChangeValueBy amount, and is enabled only while the
 * result stays at or below Maximum.
 */
using Tormera.Common.Gui.ViewModel;

namespace Tormera.Common.Commands
{
    public class IncrementRangedIntegerValueCommand : WpfCommandBase<RangedValueBase<int>>
    {
        protected override void ExecuteInternal(RangedValueBase<int> parameter)
        {
            if(parameter == null) return;
            
            int value = parameter.Value + parameter.ChangeValueBy; 
            parameter.Value = value;
        }

        protected override bool CanExecuteInternal(RangedValueBase<int> parameter)
        {
            // Example: Value 8, step 2 and Maximum 10 give 10, so it stays enabled; at Value 10
            // the next result, 12, disables it.
            return parameter != null && 
                (parameter.Value + parameter.ChangeValueBy) <= parameter.Maximum;
        }
    }
}
