/*
 * Raises an event for each imported file and another when the whole import is done.
 */
using System;

namespace Tormera.Common
{
    public interface IImportNotifier
    {
        event EventHandler<FileImportedEventArgs> FileImported;
        event EventHandler ImportComplete;
    }
}
