using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using log4net;

namespace Tormera.Common.Gui
{
	/// <summary>
	/// Summary description for MultiSelectionControl.
	/// </summary>
	public class MultiSelectionControl : UserControl
	{
        private CheckedListBox lstSelection;
        private string strValue = "";

        private readonly ILog logger = LogManager.GetLogger(typeof (MultiSelectionControl));

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private Container components = null;

		public MultiSelectionControl()
		{
			InitializeComponent();
		}

        /// <summary>
        /// create an instance and initialize list
        /// </summary>
		public MultiSelectionControl(string[] allOptions, object theValue): this()
		{
			// Set the value.
		    if (theValue != null)
		    {
                // The value is a comma-separated list of option texts, taken from ToString of
                // whatever was passed.
                strValue = theValue.ToString();
		    }
			
			// Options are sorted with the default string comparer, which is culture-sensitive.
			foreach( string s in allOptions.OrderBy(s => s))
			{
				this.lstSelection.Items.Add(s);
			}

			// Check states can only be applied once the items exist, because UpdateChecked works
			// by index.
			this.UpdateChecked();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// This method updates the checked items in the list based on the 
		/// string backing variable.
		/// </summary>
		private void UpdateChecked()
		{
		    using (ThreadContext.Stacks["NDC"].Push("MultiSelectionControl.UpdateChecked"))
		    {
		        logger.Debug("Update checked items.");
		        // Matching is exact and ordinal with no trimming: "a, b" checks "a" but not "b",
		        // because the second piece is " b".
		        var foundChecked = strValue.Split(',');
		        for (var i = 0; i < this.lstSelection.Items.Count; i++)
		        {
		            this.lstSelection.SetItemCheckState( i,
		                                                 (foundChecked.Any(
		                                                     s =>
		                                                     string.Equals(s, this.lstSelection.Items[i].ToString(),
		                                                                   StringComparison.Ordinal)))
		                                                     ? CheckState.Checked : CheckState.Unchecked);

		        }
		        this.lstSelection.Refresh();
		    }
		}
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() 
		{
            this.lstSelection = new CheckedListBox();
			this.SuspendLayout();
			// 
			// lstSelection
			// 
			this.lstSelection.CheckOnClick = true;
			this.lstSelection.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lstSelection.Location = new System.Drawing.Point(0, 0);
			this.lstSelection.Name = "lstSelection";
			this.lstSelection.Size = new System.Drawing.Size(185, 154);
			this.lstSelection.TabIndex = 0;
			//
			// Multi selection control
			// 
			this.Controls.Add(lstSelection);
			this.Location = new System.Drawing.Point(5, 5);
			this.Name = "MultiSelectionControl";
			this.Size = new System.Drawing.Size(185, 155);
			this.ResumeLayout(false);

		}
		#endregion

		#region Public properties
		/// <summary>
		/// the selected items
		/// </summary>
		public string SelectedItems
		{
			get
			{
                var selectedItems = this.lstSelection.CheckedItems.Cast<object>().Select(item => item.ToString()).ToList();
			    // Items are joined with "," and no space, in list order, so this round-trips with
			    // the setter only for option texts without commas.
			    return string.Join(",", selectedItems);
			}
			set
			{
				this.strValue = value;
				this.UpdateChecked();
			}
		}

		/// <summary>
		/// all of the items
		/// </summary>
		public string[] Items
		{
			get
			{
				string[] strRet = new string[this.lstSelection.Items.Count];
				int i = 0;
				foreach (string s in this.lstSelection.Items )
				{
					strRet[i] = s;
					i++;
				}
				return strRet;
			}
			set
			{
				// Replacing Items clears all check states. Null and empty entries are dropped, and
				// unlike in the constructor the given order is kept.
				this.lstSelection.Items.Clear();
				if (value != null)
				{
					foreach(string s in value)
					{
						if (!string.IsNullOrEmpty(s))
						{
						    this.lstSelection.Items.Add(s);
						}
					}
				}
			}
		}
		#endregion
	}
}
