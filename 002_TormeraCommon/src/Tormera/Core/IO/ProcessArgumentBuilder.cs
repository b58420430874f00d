using System.Collections.Generic;
using System.Linq;
using Tormera.Core.IO.Arguments;

namespace Tormera.Core.IO
{
    /// <summary>
    /// Collects the arguments of a command line, rendered separated by spaces.
    /// </summary>
    public class ProcessArgumentBuilder
    {
        private readonly List<IProcessArgument> _arguments = new List<IProcessArgument>();

        public void Append(IProcessArgument argument)
        {
            _arguments.Add(argument);
        }

        public string Render() => string.Join(" ", _arguments.Select(a => a.Render()));

        public override string ToString() => Render();
    }
}
