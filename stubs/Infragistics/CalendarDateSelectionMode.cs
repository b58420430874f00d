// Stands in for Infragistics.Controls.Editors.CalendarDateSelectionMode (commercial Infragistics
// WPF, not served here): how many days a XamCalendar lets the user select.
namespace Infragistics.Controls.Editors
{
    public enum CalendarDateSelectionMode
    {
        Single,
        Multiple
    }
}
