namespace Tormera.Common.WPF.Interfaces;

/// <summary>
/// An open-file dialog that a view model can drive and a test can replace
/// (real: Views.OpenFileDialogShim, test double: Stubs.StubOpenFileDialog).
/// </summary>
public interface IOpenFileDialogShim
{
    bool? ShowDialog();
    string FileName { get; set; }
    bool CheckPathExists { get; set; }
    bool Multiselect { get; set; }
    string Filter { get; set; }
    int FilterIndex { get; set; }
    string InitialDirectory { get; set; }
}
