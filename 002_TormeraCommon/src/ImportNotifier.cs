/*
 * Turns import calls into events: Imported raises FileImported with the source and destination
 * paths, and Complete raises ImportComplete. FileImportedEventArgs carries the two paths to the
 * handlers.
 */
using System;

namespace Tormera.Common
{
    public class ImportNotifier : IImportNotifier
    {
        public event EventHandler<FileImportedEventArgs> FileImported;
        public event EventHandler ImportComplete;

        public void Imported(string source, string destination)
        {
            // The subscriber list is copied to a local so that the null check and the raise see
            // the same list.
            EventHandler<FileImportedEventArgs> handler = FileImported;
            if (handler == null) return;

            handler.Raise(this, new FileImportedEventArgs(source, destination), true);
        }

        public void Complete()
        {
            EventHandler handler = ImportComplete;
            if (handler == null) return;

            handler.Raise(this, EventArgs.Empty, true);
        }
    }

    public class FileImportedEventArgs : EventArgs
    {
        public FileImportedEventArgs(string from, string to)
        {
            From = from;
            To = to;
        }

        public string From { get; private set; }

        public string To { get; private set; }
    }
}
