using System.Threading;
using System.Windows.Input;
using Tormera.Common.Commands;
using Tormera.Common.Gui.ViewModel;

namespace Tormera.Common.WPF.ViewModel;

/// <summary>
/// The two-bar counterpart of <see cref="ProgressFormViewModel"/>: a caption, the primary and
/// secondary progress, and a button that cancels the progress' token source.
/// </summary>
public class DualProgressFormViewModel : NotifyPropertyChangedBase
{
    private string _caption;
    private object _additionalContent;

    public DualProgressFormViewModel()
        : this(new DualProgressWithCancelViewModel(new CancellationTokenSource()))
    {
    }

    public DualProgressFormViewModel(DualProgressWithCancelViewModel progress)
    {
        Progress = progress;
        ButtonCommand = new TokenBasedCancelCommand(progress.CancellationTokenSource);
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

    public ICommand ButtonCommand { get; }

    public DualProgressWithCancelViewModel Progress { get; }
}
