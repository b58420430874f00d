/*
 * Maps a WPF message box image to an image source: the system hand icon for Stop, and embedded
 * dialog images for Question, Exclamation and Information.
 */
using System.Drawing;
using System.Windows;
using System.Windows.Media;
using Tormera.Core;

namespace Tormera.Common {
    public static class MessageBoxImageExtensions {
        public static ImageSource ToImageSource(this MessageBoxImage image) {
            ImageSource imageSource = null;
            switch (image) {
                case MessageBoxImage.Stop:
                    imageSource = SystemIcons.Hand.ToBitmap().ToImageSource();
                    break;
                case MessageBoxImage.Question:
                    imageSource = Properties.Resources.dialog_question.ToImageSource();
                    break;
                case MessageBoxImage.Exclamation:
                    imageSource = Properties.Resources.dialog_warning.ToImageSource();
                    break;
                case MessageBoxImage.Information:
                    imageSource = Properties.Resources.dialog_info.ToImageSource();
                    break;
                // Aliases reach the cases above (Error and Hand on Stop, Warning on Exclamation,
                // Asterisk on Information), so only None lands here: logged at debug level,
                // returning null.
                default:
                    typeof(MessageBoxImageExtensions).Log().Debug($"The requested image {image} is not supported.");
                    break;
            }
            return imageSource;
        }
    }
}
