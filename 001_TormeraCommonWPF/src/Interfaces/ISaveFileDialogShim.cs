namespace Tormera.Common.WPF.Interfaces;

/// <summary>
/// A save-file dialog that a view model can drive and a test can replace
/// (real: Views.SaveFileDialogShim, test double: Stubs.StubSaveFileDialog).
/// </summary>
public interface ISaveFileDialogShim
{
    bool? ShowDialog();
    string FileName { get; set; }
    bool CheckPathExists { get; set; }
    string Filter { get; set; }
    int FilterIndex { get; set; }
    string InitialDirectory { get; set; }
    bool CreatePrompt { get; set; }
    bool OverwritePrompt { get; set; }
    string Title { get; set; }
}
