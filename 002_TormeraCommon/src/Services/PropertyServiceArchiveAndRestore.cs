using Tormera.Common.Properties;

namespace Tormera.Common.Services
{
    /// <summary>
    /// Archives and restores the whole settings database file under the single entry name
    /// "SystemProperties".
    /// </summary>
    public class PropertyServiceArchiveAndRestore : ArchiveAndRestoreBase
    {
        public override bool Archive(IArchiveContext context)
        {
            bool result;

            try
            {
                result = context.ArchiveFile("SystemProperties", GetAbsolutePathToSettings());
            }
            catch (System.Exception e)
            {
                // Wrap the exception so the calling method can deal with a uniform exception type.
                throw new System.InvalidOperationException("Invalid operation in archive processing.", e);
            }

            return result;
        }

        private static string GetAbsolutePathToSettings()
        {
            // Settings.db is resolved relative to the application data folder, so archive and
            // restore always touch the same file.
            return new FileUtility(null).GetAbsolutePath(".\\Settings.db", StandardFolder.ApplicationDataPath);
        }

        public override bool Restore(IArchiveContext context)
        {
            bool result;
            try
            {
                // Any failure, including one from the context, surfaces as an
                // InvalidOperationException with the original as inner exception.
                result = context.RestoreFile("SystemProperties", GetAbsolutePathToSettings());
            }
            catch (System.Exception e)
            {
                // Wrap the exception so the calling method can deal with a uniform exception type.
                throw new System.InvalidOperationException("Invalid operation in restore processing.", e);
            }

            return result;
        }
    }
}
