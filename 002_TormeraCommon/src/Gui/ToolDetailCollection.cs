using System.Collections.Generic;

namespace Tormera.Common.Gui
{
    /// <summary>
    /// The tools of one add-in, keyed by tool Id; adding a second tool with the same Id throws.
    /// </summary>
    public class ToolDetailCollection : Dictionary<string, IToolDetails>
    {
    }
}
