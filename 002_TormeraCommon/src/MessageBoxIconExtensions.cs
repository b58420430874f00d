/*
 * Maps a Windows Forms message box icon to a WPF image: Stop uses the system hand icon, while
 * Question, Exclamation and Information use embedded dialog images.
 */
using System.Drawing;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using Tormera.Core;

namespace Tormera.Common {
    public static class MessageBoxIconExtensions {
        public static ImageSource ToImageSource(this System.Windows.Forms.MessageBoxIcon icon) {
            ImageSource imageSource = null;
            // Enum aliases share values, so Hand and Error land on Stop, Warning on Exclamation
            // and Asterisk on Information; None returns null.
            switch (icon) {
                case System.Windows.Forms.MessageBoxIcon.Stop:
                    imageSource = SystemIcons.Hand.ToBitmap().ToImageSource();
                    break;
                case System.Windows.Forms.MessageBoxIcon.Question:
                    imageSource = Properties.Resources.dialog_question.ToImageSource();
                    break;
                case System.Windows.Forms.MessageBoxIcon.Exclamation:
                    imageSource = Properties.Resources.dialog_warning.ToImageSource();
                    break;
                case System.Windows.Forms.MessageBoxIcon.Information:
                    imageSource = Properties.Resources.dialog_info.ToImageSource();
                    break;
            }
            return imageSource;
        }
    }
}
