/*
 * WinForms helpers for cross-thread text updates, recursive lookup of a child by name, debug
 * logging of size and location changes, keeping one control positioned below another, and finding
 * the owning form. SafeSetText and AttachBelow change control state; the logging helpers only
 * subscribe and write debug output.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using Tormera.Common.Gui;

namespace Tormera.Common.Gui
{
    public static class ControlExtensionMethods
    {
        /// <summary>
        /// Provides a simple method for setting the text property of a control. 
        /// </summary>
        /// <param name="control"></param>
        /// <param name="text"></param>
        public static void SafeSetText(this Control control, string text)
        {
            // Off the UI thread, Invoke calls this same method again on the control's thread,
            // where the else branch runs; the caller blocks until it finishes.
            if (control.InvokeRequired)
            {
                control.Invoke(new Action<Control, string>(SafeSetText), control, text);
            }
            else
            {
                control.Text = text;
            }
        }

        /// <summary>
        /// Searches the parent itself first (case-insensitive name, matching type), then a direct
        /// child by key, then each child depth-first in collection order. Returns null for a null
        /// parent or when nothing matches.
        /// </summary>
        public static TControl FindChildControlNamed<TControl>(this Control parent, string name) where TControl : Control
        {
            if (parent == null)
                return null;

            TControl asControl = parent as TControl;

            if (asControl != null && string.Equals(asControl.Name, name, StringComparison.OrdinalIgnoreCase))
                return asControl;

            if (parent.Controls.Count == 0)
                return null;

            // A direct child with the right name but the wrong type casts to null here, so the
            // recursive search still runs.
            var nameMatch = parent.Controls.ContainsKey(name) ? parent.Controls[name] as TControl : null;

            return nameMatch ?? parent.Controls.Cast<Control>()
                .Select(ctl => ctl.FindChildControlNamed<TControl>(name))
                .FirstOrDefault(x => x != null);
        }

        /// <summary>
        /// Finds a control with a matching name inside of the asking controls container
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static Control FindChildControlNamed(this Control parent, string name)
        {
            return parent.FindChildControlNamed<Control>(name);
        }

        /// <summary>
        /// Helper function for logging the size of the control when a layout changes. 
        /// </summary>
        /// <param name="control"></param>
        public static void LogSizeChanges(this Control control)
        {
            // Each call adds another subscription, so calling it twice logs each size change
            // twice.
            control.SizeChanged += LogSizeChange;
            control.Log().DebugFormat("Current size of {0} is {1}.", control.GetType().Name, control.Size);
        }

        public static void LogSizeChange(object sender, EventArgs e)
        {
            var theControl = sender as Control;

            if (theControl == null)
            {
                sender.Log().DebugFormat("Size Change event - Sender ({0}) is not a Control.", sender.GetType().Name);
                return;
            }
            theControl.Log().DebugFormat("{0} size changed to {1}", theControl.GetType().Name, theControl.Size);
        }

        /// <summary>
        /// Location counterpart of LogSizeChanges; repeated calls add duplicate subscriptions in
        /// the same way.
        /// </summary>
        public static void LogLocationChanges(this Control control)
        {
            control.LocationChanged += LogLocationChange;
            control.Log().DebugFormat("Current Location of {0} is {1}.", control.GetType().Name, control.Location);
        }

        public static void LogLocationChange(object sender, EventArgs e)
        {
            var theControl = sender as Control;

            if (theControl == null)
            {
                sender.Log().DebugFormat("Location Change event - Sender ({0}) is not a Control.", sender.GetType().Name);
                return;
            }
            theControl.Log().DebugFormat("{0} location changed to {1}", theControl.GetType().Name, theControl.Location);
        }

        /// <summary>
        /// Keeps the control directly below another control. For example, with above.Bottom = 40,
        /// above.Margin.Bottom = 3 and control.Margin.Top = 5, Top becomes 48.
        /// </summary>
        public static void AttachBelow(this Control control, Control above)
        {
            ValidateParameter.IsNotNull(() => control);
            ValidateParameter.IsNotNull(() => above);

            EventHandler handler = (c, e) =>
            {
                var aboveControl = c as Control;
                if (aboveControl == null)
                    return;
                control.Top = aboveControl.Bottom + aboveControl.Margin.Bottom + control.Margin.Top;
            };

            above.SizeChanged += handler;
            above.LocationChanged += handler;

            // Tracking stops when control is removed from its container.
            control.ParentChanged += (c, e) =>
            {
                if (control.Parent != null)
                    return;
                above.SizeChanged -= handler;
                above.LocationChanged -= handler;
            };
            // Places the control once right away, because the events only fire on later changes.
            handler(above, EventArgs.Empty);        // initialize position.
        }

        /// <summary>
        /// Only a ContainerControl can report a ParentForm. When it has none, falls back to the
        /// IGuiAddInSubject instance from ObjectFactory if that instance is a Form; otherwise
        /// returns null.
        /// </summary>
        public static Form GetParentFormEx(this Control control)
        {
            Form parentForm = null;
            var asContainer = control as ContainerControl;
            if (asContainer != null)
            {
                parentForm = asContainer.ParentForm;
                if (parentForm == null)
                    parentForm = ObjectFactory.TryGetInstance<IGuiAddInSubject>() as Form;

                if (parentForm == null)
                    control.Log().Debug("No valid parent form can be found for the " + control.Name + " control.");
            }
            else
            {
                typeof(ControlExtensionMethods).Log().Warn("Cannot find a parent for a control that is not a ContainerControl.");
            }

            return parentForm;
        }
    }
}
