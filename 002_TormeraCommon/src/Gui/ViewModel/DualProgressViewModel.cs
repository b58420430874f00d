/*
 * Pairs a primary and a secondary ProgressViewModel for a two-level progress display. The
 * secondary bar starts as Visibility.Hidden, which in WPF keeps its layout space while it is
 * invisible.
 */
using System.Windows;

namespace Tormera.Common.Gui.ViewModel
{
    public class DualProgressViewModel : NotifyPropertyChangedBase
    {
        private ProgressViewModel _primary = new();
        private ProgressViewModel _secondary = new();
        private Visibility _secondaryVisibility = Visibility.Hidden;

        public ProgressViewModel Primary
        {
            get => _primary;
            set => SetField(ref _primary, value);
        }

        public ProgressViewModel Secondary
        {
            get => _secondary;
            set => SetField(ref _secondary, value);
        }

        public Visibility SecondaryProgressVisibility
        {
            get => _secondaryVisibility;
            set => SetField(ref _secondaryVisibility, value);
        }
    }
}
