/*
 * Import processor that reports progress and import events. Both Import overloads are marked
 * obsolete.
 */
using System.Collections.Generic;

namespace Tormera.Common
{
    public interface IImportProcessFiles : IProgressProvider, IImportNotifier
    {
        /// <summary>
        /// The true flag makes any call to this overload a compile error, whereas the sequence
        /// overload only warns.
        /// </summary>
        [System.Obsolete("Don't use this any more", true)]
        void Import(params string[] importFilenames);
        [System.Obsolete("Don't use this any more")]
        void Import(IEnumerable<string> importFilenames);
    }
}
