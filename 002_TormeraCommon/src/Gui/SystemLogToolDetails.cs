using System.Drawing;
using System.Windows.Input;

namespace Tormera.Common.Gui
{
    /// <summary>
    /// The system log's entry in the tool list; its own type selects its own view template.
    /// </summary>
    public class SystemLogToolDetails : ToolDetails
    {
        public SystemLogToolDetails(string id, string name, Image image, ICommand command, object commandParameter)
            : base(id, name, image, command, commandParameter)
        {
        }
    }
}
