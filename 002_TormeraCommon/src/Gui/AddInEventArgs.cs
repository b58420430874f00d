/*
 * Event data that carries the add-in a GUI add-in event concerns.
 */
using System;

namespace Tormera.Common.Gui
{
    public class AddInEventArgs : EventArgs
    {
        public AddInEventArgs(IGuiAddInObserver addIn)
        {
            AddIn = addIn;
        }

        public IGuiAddInObserver AddIn { get; private set; }
    }
}
