namespace Tormera.Common.WPF.ViewModel;

/// <summary>
/// The parameter of ShowFileSaveDialog: the dialog's settings in, the chosen path and the dialog
/// result out.
/// </summary>
public class SaveFileViewModel : NotifyPropertyChangedBase
{
    private string _fullPath;
    private bool? _result;

    public string Title { get; set; }
    public bool CheckFileExists { get; set; }
    public bool CreatePrompt { get; set; }
    public string DefaultExt { get; set; }
    public bool OverwritePrompt { get; set; } = true;
    public string Filter { get; set; }
    public int FilterIndex { get; set; } = 1;

    /// <summary>Gets or sets the path shown first and, after a confirmed dialog, the path chosen.</summary>
    public string FullPath
    {
        get => _fullPath;
        set => SetField(ref _fullPath, value);
    }

    /// <summary>Gets or sets what the dialog returned: true when confirmed.</summary>
    public bool? Result
    {
        get => _result;
        set => SetField(ref _result, value);
    }
}
