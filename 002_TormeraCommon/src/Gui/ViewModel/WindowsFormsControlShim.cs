/*
 * Wraps a Windows Forms control in a WPF WindowsFormsHost so it can sit in a WPF view. The control
 * is docked to fill and made visible before it becomes the host's child, using Invoke to run on
 * its own thread when needed. A null control leaves both Control and HostControl null; if building
 * the host throws, the error is logged and only HostControl stays null. Under a debugger the host
 * and the control get bright backgrounds that show their bounds.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Media;
using log4net;

namespace Tormera.Common.Gui.ViewModel
{
    public class WindowsFormsControlShim
    {
        public WindowsFormsControlShim() : this(new Label { Text = "Legacy Winforms control area." })
        {
        }

        private readonly ILog _logger = LogManager.GetLogger(typeof(WindowsFormsControlShim));

        public WindowsFormsControlShim(Control controlToShow)
        {
            if (controlToShow == null) return;
            // AutoScaleMode.None stops a UserControl from rescaling itself for font or DPI when it
            // is hosted.
            if (controlToShow is UserControl userControl) userControl.AutoScaleMode = AutoScaleMode.None;

            if (controlToShow.InvokeRequired)
                controlToShow.Invoke(new ControlCallDelegate(SetControlFillAndVisibility), new object[] { controlToShow });
            else
                SetControlFillAndVisibility(controlToShow);

            Control = controlToShow;

            try
            {
                HostControl = new WindowsFormsHost
                {
                    Padding = new System.Windows.Thickness(10),
                    Child = controlToShow
                };
                if (System.Diagnostics.Debugger.IsAttached) HostControl.Background = Brushes.Chartreuse;
            }
            catch (Exception ex)
            {
                _logger.Error("Problem wrapping child control (of type " + controlToShow.GetType().Name + ") inside the WindowsFormsHost. UI will not be available.", ex);
            }

        }

        private void SetControlFillAndVisibility(Control controlToShow)
        {
            controlToShow.Dock = DockStyle.Fill;
            controlToShow.Visible = true;
            if (System.Diagnostics.Debugger.IsAttached) controlToShow.BackColor = System.Drawing.Color.OrangeRed;
        }

        public WindowsFormsHost HostControl { get; }

        public Control Control { get; }

        private delegate void ControlCallDelegate(Control control);
    }
}
