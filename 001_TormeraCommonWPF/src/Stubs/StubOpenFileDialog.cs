using System;
using System.Collections.Generic;
using Tormera.Common.WPF.Interfaces;

namespace Tormera.Common.WPF.Stubs;

/// <summary>
/// A testing stub for the <see cref="IOpenFileDialogShim"/> window.
/// </summary>
public class StubOpenFileDialog : IOpenFileDialogShim
{
    /// <summary>
    /// Each queued entry answers one ShowDialog call, in the order it was given.
    /// </summary>
    private readonly Queue<Func<bool?>> _showDialogResponses = new();

    /// <summary>
    /// A testing stub for the <see cref="IOpenFileDialogShim"/> window; with no queued responses every
    /// ShowDialog call returns null.
    /// </summary>
    public StubOpenFileDialog()
    {
    }

    /// <summary>
    /// A testing stub for the <see cref="IOpenFileDialogShim"/> window.
    /// </summary>
    /// <param name="showDialogResponses">The show dialog responses.</param>
    public StubOpenFileDialog(params bool?[] showDialogResponses)
    {
        foreach (var showDialogResponse in showDialogResponses)
        {
            // Each response captures its own value, and the count goes up only when the response
            // is taken.
            _showDialogResponses.Enqueue(() =>
            {
                DialogShownCount++;
                return showDialogResponse;
            });
        }
    }

    /// <summary>
    /// A testing stub for the <see cref="IOpenFileDialogShim"/> window.
    /// </summary>
    /// <param name="showDialogResponses">The show dialog responses.</param>
    public StubOpenFileDialog(params Func<bool?>[] showDialogResponses)
    {
        foreach (var showDialogResponse in showDialogResponses)
        {
            // The supplied function runs at show time, so a test can set FileName or throw from
            // inside it.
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

    /// <summary>Gets or sets a value indicating whether multiple files can be selected.</summary>
    /// <value><c>true</c> if multiple; otherwise, <c>false</c>.</value>
    public bool Multiselect { get; set; }

    /// <summary>Gets or sets the supported file filters.</summary>
    /// <value>The supported file filters.</value>
    public string Filter { get; set; }

    /// <summary>Gets or sets the index of the selected filter.</summary>
    /// <value>The index of the selected filter.</value>
    public int FilterIndex { get; set; }

    /// <summary>Gets or sets the initial directory.</summary>
    /// <value>The initial directory.</value>
    public string InitialDirectory { get; set; }

    /// <summary>Gets the number of times the dialog was shown.</summary>
    /// <value>The dialog shown count.</value>
    public int DialogShownCount { get; private set; }

    /// <summary>
    /// Open the file dialog.
    /// </summary>
    /// <returns>True if successful; otherwise null/false.</returns>
    public bool? ShowDialog()
    {
        // Once the queue is empty, every further call still counts as shown and returns null, as
        // if the dialog were dismissed.
        var showResult = _showDialogResponses.Count > 0
            ? _showDialogResponses.Dequeue()
            : () => { DialogShownCount++; return default(bool?); };

        return showResult();
    }
}
