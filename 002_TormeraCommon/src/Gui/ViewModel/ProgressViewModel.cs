using System.Windows;

namespace Tormera.Common.Gui.ViewModel
{
    /// <summary>
    /// A viewmodel to support exposition of a task's progress.
    /// </summary>
    public class ProgressViewModel : NotifyPropertyChangedBase
    {
        private string _description = string.Empty;
        /// <summary>
        /// With the default of 100 steps, CurrentStep reads as a percentage, so 25 shows a quarter.
        /// Neither value is clamped against the other.
        /// </summary>
        private int _totalSteps = 100;
        private int _currentStep = 0;
        private bool _isIndeterminate = false;
        private HorizontalAlignment _textHorizontalAlignment = HorizontalAlignment.Center;

        /// <summary>
        /// The current status message associated with ongoing work.
        /// </summary>
        public string Description
        {
            get => _description;
            set => SetField(ref _description, value);
        }

        /// <summary>
        /// The final step value.
        /// </summary>
        public int TotalSteps
        {
            get => _totalSteps;
            set => SetField(ref _totalSteps, value);
        }

        /// <summary>
        /// The step the user has advanced to.
        /// </summary>
        public int CurrentStep
        {
            get => _currentStep;
            set => SetField(ref _currentStep, value);
        }

        /// <summary>
        /// Whether or not the progress bar should be displayed as indeterminate instead of
        /// reflecting the current step.
        /// </summary>
        public bool IsIndeterminate
        {
            get => _isIndeterminate;
            set => SetField(ref _isIndeterminate, value);
        }

        /// <summary>
        /// Suggested horizontal alignment of description text displayed over progress point.
        /// </summary>
        public HorizontalAlignment TextHorizontalAlignment
        {
            get => _textHorizontalAlignment;
            set => SetField(ref _textHorizontalAlignment, value);
        }

        /// <summary>
        /// Restores the step defaults. Description is kept unless asked, and
        /// TextHorizontalAlignment is never touched.
        /// </summary>
        public void Reset(bool clearDescription = false)
        {
            CurrentStep = 0;
            TotalSteps = 100;
            IsIndeterminate = false;
            if (clearDescription) Description = string.Empty;
        }
    }
}
