/*
 * Backs a progress dialog by pairing a progress model with a cancel command bound to a
 * CancellationTokenSource. Each constructor sets the token source and Progress once, since both
 * are get-only. Afterwards only the caption, the button command and the extra content can change,
 * and each change raises a notice through SetField.
 */
using Tormera.Common.Commands;
using Tormera.Common.Properties;
using System;
using System.Threading;

namespace Tormera.Common.Gui.ViewModel
{
    /// <summary>
    /// A ViewModel to help support display of a modeless dialog that provides a user with the
    /// status of a long-running task.
    /// </summary>
    public class ProgressFormViewModel : NotifyPropertyChangedBase
    {
        private string _caption = Resources.ProgressFormViewModel_DefaultCaption;
        private System.Windows.Input.ICommand _buttonCommand;
        private object _additionalContent;

        public System.Windows.Input.ICommand ButtonCommand
        {
            get => _buttonCommand;
            set => SetField(ref _buttonCommand, value);
        }

        public CancellationTokenSource CancellationTokenSource { get; }

        /// <summary>
        /// The default path uses the token source created inside a new ProgressWithCancelViewModel,
        /// so the button and that model cancel the same source.
        /// </summary>
        public ProgressFormViewModel()
            : this(new ProgressWithCancelViewModel())
        {
        }

        public ProgressFormViewModel(CancellationTokenSource cancellationTokenSource, ProgressViewModel progress = null)
        {
            // A null source is replaced by a new one, so the cancel command always has a source to
            // act on.
            CancellationTokenSource = cancellationTokenSource ?? new CancellationTokenSource();
            ButtonCommand = new TokenBasedCancelCommand(CancellationTokenSource);
            Progress = progress ?? new ProgressViewModel();
        }

        public ProgressFormViewModel(ProgressWithCancelViewModel viewModel)
        {
            // Captures the model's source at this moment. If
            // ResetCancellationTokenSourceIfNecessary later swaps in a new one, this instance and
            // its command keep the old source.
            CancellationTokenSource = viewModel.CancellationTokenSource;
            ButtonCommand = new TokenBasedCancelCommand(CancellationTokenSource);
            Progress = viewModel;
        }

        public string Caption
        {
            get => _caption;
            set => SetField(ref _caption, value);
        }

        public object AdditionalContent
        {
            get => _additionalContent;
            set => SetField(ref _additionalContent, value);
        }

        public ProgressViewModel Progress { get; }
    }
}
