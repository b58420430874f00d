/*
 * Helpers for WinForms buttons. One sets Enabled safely from any thread by re-invoking itself on
 * the UI thread. The other shows the UAC shield on the button, using user32 SendMessage, when the
 * current Windows user is not in the Administrators role.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Windows.Forms;

namespace Tormera.Common.Gui
{
    public static class ButtonExtensions
    {
        private const int BCM_FIRST             = 0x1600;
        /// <summary>
        /// 0x1600 + 0x000C gives 0x160C.
        /// </summary>
        private const int BCM_SETSHIELD         = (BCM_FIRST + 0x000C);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        // ReSharper disable once InconsistentNaming
        private static extern nint SendMessage(nint hWnd, uint msg, nint wParam, nint lParam);

        public static void SafeButtonEnable(this Button button, bool enabled)
        {
            if (button.InvokeRequired)
            {
                // Invoke blocks until the UI thread has run the same method, and there
                // InvokeRequired is false.
                button.Invoke(new Action<Button, bool>(SafeButtonEnable), new object[] { button, enabled });
            }
            else
            {
                button.Enabled = enabled;
            }
        }

        public static void ShowElevationIcon(this Button button)
        {
            var identity = WindowsIdentity.GetCurrent();
            var principal = new WindowsPrincipal(identity);
            // The shield drawn by BCM_SETSHIELD appears only on system-styled buttons, so the
            // style is set before the message is sent.
            button.FlatStyle = FlatStyle.System;
            if (!principal.IsInRole(WindowsBuiltInRole.Administrator))
            {
                // An lParam of 1 turns the shield on. Reading button.Handle creates the window
                // handle if it does not exist yet.
                SendMessage(button.Handle, BCM_SETSHIELD, IntPtr.Zero, new IntPtr(1));
            }
        }
    }
}
