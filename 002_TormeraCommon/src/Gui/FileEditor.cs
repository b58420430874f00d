/*
 * A modal property editor that lets the user pick a file with an OpenFileDialog. The filter comes
 * from the property's FileEditorOptionsAttribute, or from a default one. A relative current value
 * is resolved against the standard application-data folder. The chosen file is returned relative
 * to that folder. Cancelling returns the original text.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.IO;
using log4net;

namespace Tormera.Common.Gui
{
	public class FileEditor : UITypeEditor
	{
        private readonly ILog _logger = LogManager.GetLogger(typeof(FileEditor));

        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}
        
        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider, object value)
		{
            string filename;
		    try
		    {
		        // attempt to use a FileEditorOptionsAttribute
		        var editorOptions = context.PropertyDescriptor.Attributes[typeof (FileEditorOptionsAttribute)] as FileEditorOptionsAttribute;
                // context is used without a null check. A null context or descriptor throws, and
                // the exception is logged and rethrown below.
                if (editorOptions != null) _logger.DebugFormat("editorOptions = {0}", editorOptions.GetType().FullName);

		        // A null value gives a null filename. The dialog then opens on the standard
		        // folder.
		        filename = value?.ToString();
                // show file selection dialog
                if (editorOptions == null)
                {
                    // The default attribute reads its filter from the "Filter" resource tied to
                    // FileEditorOptionsAttribute itself.
                    editorOptions = new FileEditorOptionsAttribute();
                }
                string filter = editorOptions.GetFilter();

                filename = ShowFileDialog(filter, filename);
		    }
            catch (Exception e)
            {
                _logger.Error("Caught exception in EditValue.", e);
                throw;
            }
			return filename;
		}

        internal static string ShowFileDialog(string filter, string initialName)
        {
            ILog logger = LogManager.GetLogger(typeof(FileEditor));

            // Cancel returns the name as it was given.
            var returnText = initialName;
            // A lookup registered in ObjectFactory is used if present, so tests or hosts can
            // redirect the base folder.
            var folderLookup = ObjectFactory.TryGetInstance<IStandardFolderLookup>() ?? new StandardFolderLookup();
            var standardFolderPath = folderLookup.GetStandardFolderPath(StandardFolder.ApplicationDataPath);

            var dialog = new OpenFileDialog
            {
                Filter = filter
            };

            // Example: "cfg\a.xml" with base "Base" becomes the full path of "Base\cfg\a.xml",
            // giving InitialDirectory "…\Base\cfg" and FileName "a.xml". Null is treated as empty,
            // so the base folder path itself is used.
            if (!Path.IsPathRooted(initialName))
            {
                logger.DebugFormat("Path '{0}' is not rooted. Attempting to resolve full path using base path '{1}'.", initialName, standardFolderPath);
                initialName = Path.GetFullPath(Path.Combine(standardFolderPath, initialName ?? string.Empty));
            }
            dialog.InitialDirectory = Path.GetDirectoryName(initialName);
            dialog.FileName = Path.GetFileName(initialName);
            dialog.Multiselect = false;

            var result = dialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                IFileUtility fileUtility = new FileUtility();
                // The result is made relative to the same standard folder that relative input was
                // resolved against, so values round-trip.
                returnText = fileUtility.GetRelativePathToFolder(dialog.FileName, standardFolderPath);
            }
            dialog.Dispose();
            return returnText;
        }
	}
}
