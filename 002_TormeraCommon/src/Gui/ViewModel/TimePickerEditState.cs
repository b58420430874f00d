/*
 * Names which part of a time value is being edited: hours, minutes or seconds.
 */
namespace Tormera.Common.Gui.ViewModel
{
    public enum TimePickerEditState
    {
        EditHours,
        EditMinutes,
        EditSeconds
    }
}
