/*
 * Runs text commands and writes formatted text, built from format strings and arguments, to the
 * output and error streams.
 */
namespace Tormera.Common
{
    public interface ICommandProcessor
    {
        void DoCommand(string command);
        void AppendToOutput(string format, params object[] param);
        void AppendToError(string format, params object[] param);
    }
}
