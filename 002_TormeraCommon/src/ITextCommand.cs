/*
 * A named text command with aliases that processes input data, given a context and a command
 * processor.
 */
namespace Tormera.Common
{
    public interface ITextCommand
    {
        string Name { get; }
        string Description { get; set; }
        string[] Aliases { get; }
        void Process(string data, IContext context, ICommandProcessor processor);
    }
}
