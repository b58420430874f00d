using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

namespace Tormera.Common.Gui
{
    /// <summary>
    /// Both members carry Obsolete without the error flag, so every use still compiles but raises a
    /// warning.
    /// </summary>
    public interface IArchiveAndRestoreModel
    {
        /// <summary>
        /// Gets a list of Files
        /// </summary>
        [Obsolete("Should not be used (Migrating to WPF)")]
        List<DirectoryInfo> Items { get; }

        /// <summary>
        /// Gets or sets the Folder
        /// </summary>
        [Obsolete("Folder is now encapsulated within the ArchiveFolderRoot ViewModel")]
        string Folder { get; set; }
    }
}
