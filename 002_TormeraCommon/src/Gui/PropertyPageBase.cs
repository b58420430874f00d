using System;
using System.Windows.Forms;

namespace Tormera.Common.Gui
{
    /// <summary>
    /// WinForms settings page; Visible and VisibleChanged come from the control.
    /// </summary>
    public class PropertyPageBase : UserControl, IPropertyPage
    {
        public event EventHandler Changed;

        public string Caption { get; protected set; }

        public int Priority { get; set; }

        [Obsolete("Refactor to use a proper Model-View-Controller pattern, and pass specific items.")]
        public object PropertyObject { get; set; }

        protected void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}
