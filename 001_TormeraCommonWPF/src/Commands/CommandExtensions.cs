/*
 * Pairs any ICommand with a follow-up completion command kept in a static dictionary, and runs
 * commands only when CanExecute allows.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Tormera.Core;

namespace Tormera.Common.WPF.Commands
{
    public static class CommandExtensions
    {
        /// <summary>
        /// Entries are never removed here and hold references to both commands. A later
        /// SetCompletionCommand call for the same command replaces the earlier pairing.
        /// </summary>
        private static readonly Dictionary<ICommand, ICommand> CompletionCommands = new Dictionary<ICommand, ICommand>();

        public static void PerformCompletionCommand(this ICommand commandToComplete, object parameter = null)
        {
            // ExecuteIfPossible ignores a null completion command, and it runs a non-null one only
            // if CanExecute accepts the parameter.
            GetCompletionCommand(commandToComplete).ExecuteIfPossible(parameter);
        }

        public static void SetCompletionCommand(this ICommand commandToComplete, ICommand completionCommand)
        {
            CompletionCommands[commandToComplete] = completionCommand;
        }

        public static ICommand GetCompletionCommand(this ICommand commandToComplete)
        {
            return DictionaryExtensions.GetValueOrDefault(CompletionCommands, commandToComplete);
        }

        public static void ExecuteIfPossible(this ICommand command, object parameter)
        {
            if (command != null && command.CanExecute(parameter))
            {
                command.Execute(parameter);
            }
        }
    }
}
