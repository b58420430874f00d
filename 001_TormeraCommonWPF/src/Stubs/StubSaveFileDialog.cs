using System;
using System.Collections.Generic;
using Tormera.Common.WPF.Interfaces;

namespace Tormera.Common.WPF.Stubs;

/// <summary>
/// A testing stub for the <see cref="ISaveFileDialogShim"/> window.
/// </summary>
public class StubSaveFileDialog : ISaveFileDialogShim
{
    /// <summary>
    /// Works the same way as StubOpenFileDialog: one queued response is used per ShowDialog call,
    /// first in, first out.
    /// </summary>
    private readonly Queue<Func<bool?>> _showDialogResponses = new();

    /// <summary>
    /// A testing stub for the <see cref="ISaveFileDialogShim"/> window; with no queued responses every
    /// ShowDialog call returns null.
    /// </summary>
    public StubSaveFileDialog()
    {
    }

    /// <summary>
    /// A testing stub for the <see cref="ISaveFileDialogShim"/> window.
    /// </summary>
    /// <param name="showDialogResponses">The show dialog responses.</param>
    public StubSaveFileDialog(params bool?[] showDialogResponses)
    {
        foreach (var showDialogResponse in showDialogResponses)
        {
            // The count goes up only when this response is dequeued and run, not when it is
            // queued.
            _showDialogResponses.Enqueue(() =>
            {
                DialogShownCount++;
                return showDialogResponse;
            });
        }
    }

    /// <summary>
    /// A testing stub for the <see cref="ISaveFileDialogShim"/> window.
    /// </summary>
    /// <param name="showDialogResponses">The show dialog responses.</param>
    public StubSaveFileDialog(params Func<bool?>[] showDialogResponses)
    {
        foreach (var showDialogResponse in showDialogResponses)
        {
            // The delegate is invoked at show time, so any side effects or exceptions happen
            // during ShowDialog.
            _showDialogResponses.Enqueue(() =>
            {
                DialogShownCount++;
                return showDialogResponse();
            });
        }
    }

    /// <summary>Gets or sets the name of the file.</summary>
    /// <value>The name of the file.</value>
    public string FileName { get; set; }

    /// <summary>Gets or sets a value indicating whether verify the file path exists.</summary>
    /// <value><c>true</c> if [check path exists]; otherwise, <c>false</c>.</value>
    public bool CheckPathExists { get; set; }

    /// <summary>Gets or sets the supported file filters.</summary>
    /// <value>The supported file filters.</value>
    public string Filter { get; set; }

    /// <summary>Gets or sets the index of the selected filter.</summary>
    /// <value>The index of the selected filter.</value>
    public int FilterIndex { get; set; }

    /// <summary>Gets or sets the initial directory.</summary>
    /// <value>The initial directory.</value>
    public string InitialDirectory { get; set; }

    /// <summary>Gets or sets a value indicating whether setup the create check.</summary>
    /// <value><c>true</c> if [create prompt]; otherwise, <c>false</c>.</value>
    public bool CreatePrompt { get; set; }

    /// <summary>Gets or sets a value indicating whether setup the overwrite check.</summary>
    /// <value><c>true</c> if [overwrite prompt]; otherwise, <c>false</c>.</value>
    public bool OverwritePrompt { get; set; }

    /// <summary>Gets or sets the title.</summary>
    /// <value>The title.</value>
    public string Title { get; set; }

    /// <summary>Gets the number of times the dialog was shown.</summary>
    /// <value>The dialog shown count.</value>
    public int DialogShownCount { get; private set; }

    /// <summary>
    /// Open the file dialog.
    /// </summary>
    /// <returns>True if successful; otherwise null/false.</returns>
    public bool? ShowDialog()
    {
        // An empty queue gives null and still adds to DialogShownCount, so extra calls are never
        // an error.
        var showResult = _showDialogResponses.Count > 0
            ? _showDialogResponses.Dequeue()
            : () => { DialogShownCount++; return default(bool?); };

        return showResult();
    }
}
