using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Tormera.Common.Gui
{
    public class KeyPressHandler
    {
        private readonly Dictionary<Keys, EventHandler<KeyEventArgs>> _keyUp =
            new Dictionary<Keys, EventHandler<KeyEventArgs>>();

        public void AddHandler(Keys key, EventHandler<KeyEventArgs> handler)
        {
            // One handler per key: adding again for the same key replaces the earlier handler.
            _keyUp[key] = handler;
        }

        /// <summary>
        /// Bind to the KeyUp event.
        /// </summary>
        /// <param name="control">The control with KeyUp to bind to.</param>
        public void BindTo(Control control)
        {
            control.KeyUp += HandleKeyUp;
        }

        /// <summary>
        /// Pass an event along to the KeyPressHandler event without binding.
        /// If I programatically raise the KeyUp/KeyDown event, I call this
        /// function to pass the data along to add-ins, etc.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">Additional information about the keyboard event.</param>
        public void SimulateKeyUp(object sender, KeyEventArgs e)
        {
            HandleKeyUp(sender, e);
        }

        private void HandleKeyUp(object sender, KeyEventArgs e)
        {
            // Matched on KeyData, so a key pressed with modifiers must be registered with those
            // modifier flags.
            if (_keyUp.TryGetValue(e.KeyData, out var keyEventHandler))
            {
                keyEventHandler(sender, e);
            }
        }
    }
}
