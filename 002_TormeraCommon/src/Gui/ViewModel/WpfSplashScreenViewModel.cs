using System;
using System.Reflection;
using System.Windows.Media;
using Tormera.Core;
using Tormera.Common.Gui;
using Tormera.Common.Gui.Properties;

namespace Tormera.Common.Gui.ViewModel
{
    public class WpfSplashScreenViewModel : NotifyPropertyChangedBase
    {
        private ProgressViewModel _progress = new ProgressViewModel();
        /// <summary>
        /// These starting values are not checked; they need an image at least 615 wide (130 + 485)
        /// and 255 tall (225 + 30).
        /// </summary>
        private int _progressTop = 225;
        private int _progressLeft = 130;
        private int _progressHeight = 30;
        private int _progressWidth = 485;

        public WpfSplashScreenViewModel()
        {
            // Get the version and copyright
            var entryAssembly = System.Reflection.Assembly.GetEntryAssembly();

            if (entryAssembly != null)
            {
                ProductVersion = "V" + entryAssembly.GetVersionString(3);
                Copyright = entryAssembly.GetCopyrightString();
            }
            // Always loaded, even when the other constructor replaces it right after.
            BackgroundImage = Resources.DefaultSplashScreen.ToImageSource();
        }

        public WpfSplashScreenViewModel(ImageSource splashScreenImageSource) : this()
        {
            BackgroundImage = splashScreenImageSource;
        }

        public ImageSource BackgroundImage { get; }
        public ProgressViewModel Progress
        {
            get { return _progress; }
            set { SetField(ref _progress, value); }
        }

        public string ProductVersion { get; }
        public string Copyright { get; }

        public int ProgressTop
        {
            get { return _progressTop; }
            set
            {
                // The image size is the ImageSource's Width and Height, in device-independent
                // units; Top may equal the full height, leaving room only for a zero height.
                if (value < 0 || value > BackgroundImage.Height) throw new ArgumentOutOfRangeException($"{nameof(ProgressTop)} must be between 0 and {BackgroundImage.Height}");
                SetField(ref _progressTop, value);
            }
        }
        public int ProgressLeft
        {
            get { return _progressLeft; }
            set
            {
                if (value < 0 || value > BackgroundImage.Width) throw new ArgumentOutOfRangeException($"{nameof(ProgressLeft)} must be between 0 and {BackgroundImage.Width}");
                SetField(ref _progressLeft, value);
            }
        }
        public int ProgressHeight
        {
            get { return _progressHeight; }
            set
            {
                // Example: with an image 300 tall and ProgressTop 225, ProgressHeight may be 0 to
                // 75; moving ProgressTop afterwards does not recheck it.
                if (value < 0 || ProgressTop + value > BackgroundImage.Height) throw new ArgumentOutOfRangeException($"With {nameof(ProgressTop)} set to {ProgressTop}, {nameof(ProgressHeight)} must be between 0 and {BackgroundImage.Height - ProgressTop}");
                SetField(ref _progressHeight, value);
            }
        }
        public int ProgressWidth
        {
            get { return _progressWidth; }
            set
            {
                if (value < 0 || ProgressLeft + value > BackgroundImage.Width) throw new ArgumentOutOfRangeException($"With {nameof(ProgressLeft)} set to {ProgressLeft}, {nameof(ProgressWidth)} must be between 0 and {BackgroundImage.Width - ProgressLeft}");
                SetField(ref _progressWidth, value);
            }
        }

        private int _copyrightTop = 150;
        private int _copyrightLeft = 310;
        private int _copyrightHeight = 50;
        private int _copyrightWidth = 305;

        public int CopyrightTop
        {
            get { return _copyrightTop; }
            set
            {
                if (value < 0 || value > BackgroundImage.Height) throw new ArgumentOutOfRangeException($"{nameof(CopyrightTop)} must be between 0 and {BackgroundImage.Height}");
                SetField(ref _copyrightTop, value);
            }
        }
        public int CopyrightLeft
        {
            get { return _copyrightLeft; }
            set
            {
                if (value < 0 || value > BackgroundImage.Width) throw new ArgumentOutOfRangeException($"{nameof(CopyrightLeft)} must be between 0 and {BackgroundImage.Width}");
                SetField(ref _copyrightLeft, value);
            }
        }
        public int CopyrightHeight
        {
            get { return _copyrightHeight; }
            set
            {
                if (value < 0 || CopyrightTop + value > BackgroundImage.Height) throw new ArgumentOutOfRangeException($"With {nameof(CopyrightTop)} set to {CopyrightTop}, {nameof(CopyrightHeight)} must be between 0 and {BackgroundImage.Height - CopyrightTop}");
                SetField(ref _copyrightHeight, value);
            }
        }
        public int CopyrightWidth
        {
            get { return _copyrightWidth; }
            set
            {
                if (value < 0 || CopyrightLeft + value > BackgroundImage.Width) throw new ArgumentOutOfRangeException($"With {nameof(CopyrightLeft)} set to {CopyrightLeft}, {nameof(CopyrightWidth)} must be between 0 and {BackgroundImage.Width - CopyrightLeft}");
                SetField(ref _copyrightWidth, value);
            }
        }
    }
}
