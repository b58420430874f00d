/*
 * A drop-down property editor for flag enums. It shows an EnumFlagsControl built from the current
 * value and returns the flags checked in it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;

namespace Tormera.Common.Gui
{
	public class EnumFlagsEditor : UITypeEditor
	{
		public override object EditValue( ITypeDescriptorContext context,
		                                  IServiceProvider provider,
		                                  object value)
		{
			if (provider == null)
			{
				// A null provider is rejected outright instead of returning the value unchanged.
				throw new ArgumentNullException( "provider", EnumFlagsEditorText.providerNullNotAllowed );
			}
			
			IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService) provider.GetService( typeof( IWindowsFormsEditorService));
			if(edSvc != null)
			{
				EnumFlagsControl control = new EnumFlagsControl( value);
				// DropDownControl does not return until the drop-down closes, so SelectedFlags is
				// read after the user is done.
				edSvc.DropDownControl(control);
				Enum flags = control.SelectedFlags;
				control.Dispose();
				return flags;
			}
			// Without an editor service, the value is returned unchanged.
			return value;
		}
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) { return UITypeEditorEditStyle.DropDown; }
	}
}
