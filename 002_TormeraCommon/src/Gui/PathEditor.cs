using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Tormera.Common.Properties;

namespace Tormera.Common.Gui
{
	/// <summary>
	/// Summary description for PathEditor.
	/// </summary>
	public class PathEditor : UITypeEditor
	{
        /// <summary>
        /// Required method to override of an editor
        /// </summary>
        /// <returns>This will always be an UITypeEditorEditStyle.Modal style, since 
        /// it uses a folder browser widget.</returns>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}
        /// <summary>
        /// Required method to edit the value of a property
        /// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
		    var util = new FileUtility(null);
		    // The stored value is relative to the application data folder, and it is made absolute
		    // so the dialog opens there.
		    var initialValue = util.GetAbsolutePath(value?.ToString(), StandardFolder.ApplicationDataPath);
			var dlg = new FolderBrowserDialog
			          {
			              SelectedPath = initialValue,
			              Description = Resources.PathEditor_EditValue_SelectTheFolderYouWantToUse
			          };
            // A chosen folder is stored back relative to the application data folder. On cancel,
            // the original value is returned as a string.
            initialValue = dlg.ShowDialog() == DialogResult.OK ? util.GetRelativePath(dlg.SelectedPath, StandardFolder.ApplicationDataPath) : value?.ToString();
            dlg.Dispose();
			return initialValue;
		}
	}
}
