/*
 * Abstracts a WPF window that can be shown modelessly or modally, hidden or closed, and whose
 * Closing event carries cancellable arguments.
 */
using System.ComponentModel;
using System.Windows;

namespace Tormera.Common.Gui
{
    public interface IDialog
    {
        event CancelEventHandler Closing;
        event System.EventHandler Closed;

        void Show();
        /// <summary>
        /// Returns a nullable result, the same shape as WPF Window.ShowDialog.
        /// </summary>
        bool? ShowDialog();

        bool? DialogResult { get; set; }
        void Hide();
        void Close();

        object DataContext { get; set; }
        Window Owner { get; set; }
    }
}
