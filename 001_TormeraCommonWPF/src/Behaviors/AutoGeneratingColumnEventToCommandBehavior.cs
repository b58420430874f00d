/*
 * Exposes an attached Command property that forwards a DataGrid's AutoGeneratingColumn event to an
 * ICommand. Setting the property on a DataGrid subscribes one shared static handler, and clearing
 * it unsubscribes that handler. When the event fires, the handler reads the command back from the
 * sending grid, so it always uses the command currently set on that grid.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Tormera.Common.WPF.Behaviors
{
    public class AutoGeneratingColumnEventToCommandBehavior
    {
		public static readonly DependencyProperty CommandProperty = DependencyProperty.RegisterAttached
										("Command", typeof(ICommand), typeof(AutoGeneratingColumnEventToCommandBehavior), new PropertyMetadata(null, CommandPropertyChanged));

        public static void SetCommand(DependencyObject o, ICommand value)
        {
            o.SetValue(CommandProperty, value);
        }

        public static ICommand GetCommand(DependencyObject o)
        {
            return o.GetValue(CommandProperty) as ICommand;
        }

        private static void CommandPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dataGrid = d as DataGrid;
            if (dataGrid != null)
            {
                // When one non-null command replaces another, the handler is removed and then
                // added again, so each grid keeps a single subscription.
                if (e.OldValue != null)
                {
                    dataGrid.AutoGeneratingColumn -= OnAutoGeneratingColumn;
                }
                if (e.NewValue != null)
                {
                    dataGrid.AutoGeneratingColumn += OnAutoGeneratingColumn;
                }
            }
        }

        private static void OnAutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            var sourceElement = sender as DependencyObject;
            if (sourceElement != null)
            {
                var command = sourceElement.GetValue(CommandProperty) as ICommand;
                // The event args are passed as the command parameter, so the command can inspect
                // or change Column or set Cancel for the column being generated.
                if (command != null && command.CanExecute(e))
                {
                    command.Execute(e);
                }
            }
        }
    }
}
