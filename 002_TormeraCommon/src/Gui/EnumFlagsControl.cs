using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Globalization;

namespace Tormera.Common.Gui
{
	/// <summary>
	/// Check list of an enum's single-bit members. It is used as the drop-down for EnumFlagsEditor.
	/// </summary>
	public class EnumFlagsControl : System.Windows.Forms.UserControl
	{
		private object _value;

		public EnumFlagsControl(object value)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// This unboxes the value, which throws unless the enum's underlying type is int.
			long intValue = (int)value;
			_value = value;
			foreach (string name in Enum.GetNames( value.GetType() ))
			{
				// Only do it for the "single bit" flags

				long flagValue = Convert.ToInt64( Enum.Parse( value.GetType(), name ), CultureInfo.CurrentCulture );

				if ( CountBits( flagValue ) == 1 )
				{
					bool isSet = (intValue & flagValue) > 0;
					this.lstEnum.Items.Add( name, isSet);
				}
			}
		}

		/// <summary>
		/// Count the number of bits that are set
		/// </summary>
		/// <param name="value">the value to count the number of bits on</param>
		/// <returns>the number of bits set in the value</returns>
		private static int CountBits(long value)
		{
			int count = 0;
			while (value != 0)
			{
				count++;
				// Clears the lowest set bit on each pass. For example, 6 (110) becomes 4, then 0,
				// giving a count of 2.
				value &= value - 1;
			}
			return count;
		}

		public Enum SelectedFlags
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				foreach (object o in this.lstEnum.CheckedItems)
				{
					if ( sb.Length > 0)
						sb.Append( ", ");
					sb.Append( o.ToString());
				}
				// Enum.Parse accepts comma-separated names; with nothing checked the value is 0.
				return (Enum)Enum.Parse( _value.GetType(), sb.Length > 0 ? sb.ToString() : "0");
			}
		}

		#region Component Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private CheckedListBox lstEnum;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( EnumFlagsControl ) );
			this.lstEnum = new System.Windows.Forms.CheckedListBox();
			this.SuspendLayout();
			// 
			// lstEnum
			// 
			resources.ApplyResources( this.lstEnum, "lstEnum" );
			this.lstEnum.CheckOnClick = true;
			this.lstEnum.Name = "lstEnum";
			// 
			// EnumFlagsControl
			// 
			this.Controls.Add( this.lstEnum );
			this.Name = "EnumFlagsControl";
			this.ResumeLayout( false );

		}
		#endregion
	}
}
