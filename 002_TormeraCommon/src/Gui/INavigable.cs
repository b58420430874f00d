/*
 * Navigates to locations named by strings, raises events before and after each move, and reports
 * the current location.
 */
using System;

namespace Tormera.Common.Gui
{
    public interface INavigable
    {
        event EventHandler<NavigationCancelEventArgs> BeforeNavigateTo;
        event EventHandler<NavigationEventArgs> NavigatedTo;

        bool NavigateTo(string location);
        string CurrentLocation { get; }
    }
}
