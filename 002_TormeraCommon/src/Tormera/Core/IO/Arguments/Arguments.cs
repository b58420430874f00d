namespace Tormera.Core.IO.Arguments
{
    public interface IProcessArgument
    {
        string Render();
    }

    /// <summary>An argument written as given.</summary>
    public class TextArgument : IProcessArgument
    {
        private readonly string _text;

        public TextArgument(string text)
        {
            _text = text;
        }

        public string Render() => _text ?? string.Empty;

        public override string ToString() => Render();
    }

    /// <summary>An argument written in double quotes, so that spaces keep it one argument.</summary>
    public class QuotedArgument : IProcessArgument
    {
        private readonly IProcessArgument _argument;

        public QuotedArgument(IProcessArgument argument)
        {
            _argument = argument;
        }

        public string Render() => "\"" + _argument.Render() + "\"";

        public override string ToString() => Render();
    }
}
