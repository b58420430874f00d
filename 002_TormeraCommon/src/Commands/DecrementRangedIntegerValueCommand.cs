/*
 * Steps a ranged integer view model down by its ChangeValueBy amount, and is enabled only while
 * the result stays at or above Minimum.
 */
using Tormera.Common.Gui.ViewModel;

namespace Tormera.Common.Commands
{
    public class DecrementRangedIntegerValueCommand : WpfCommandBase<RangedValueBase<int>>
    {
        protected override void ExecuteInternal(RangedValueBase<int> parameter)
        {
            if(parameter == null) return;

            int value = parameter.Value - parameter.ChangeValueBy; 
            parameter.Value = value;
        }

        protected override bool CanExecuteInternal(RangedValueBase<int> parameter)
        {
            // Example: Value 5, step 2 and Minimum 4 give 3, which is below 4, so the command is
            // disabled.
            return parameter != null && 
                   !((parameter.Value - parameter.ChangeValueBy) < parameter.Minimum);
        }
    }
}
