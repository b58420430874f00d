/*
 * Property page with a caption, priority and visibility, raising events when its contents or
 * visibility change. PropertyObject is marked obsolete.
 */
using System;

namespace Tormera.Common
{
    public interface IPropertyPage
    {
        event EventHandler Changed;
        event EventHandler VisibleChanged;

        string Caption { get; }
        int Priority { get; set; }
        
        [Obsolete("Refactor to use a proper Model-View-Controller pattern, and pass specific items.")]
        object PropertyObject { get; set; }
        bool Visible { get; }
    }
}
