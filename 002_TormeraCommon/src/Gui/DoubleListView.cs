/*
 * A Windows Forms control with two list boxes side by side and four buttons between them, which
 * move entries between the left and right lists of an IDoubleListModel. Assigning Model binds a
 * ListBoxDragAndDropController to each list box, so the boxes show and drag the model's lists. The
 * buttons only call the model's move methods. Each handler pushes its own name onto the log4net
 * NDC stack for the duration of the call.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using log4net;

namespace Tormera.Common.Gui
{
	[Obsolete("Refactor to use the WPF based DoubleListView instead of this one.")]
	public class DoubleListView : UserControl
	{
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Without an argument, the view starts with a new DoubleListModel.
		/// </summary>
		public DoubleListView() : this(new DoubleListModel())
		{
		}

		public DoubleListView(IDoubleListModel model)
		{
			// This must run before Model is assigned, because the setter hands listBoxLeft and
			// listBoxRight to the controllers and they are created here.
			InitializeComponent();
			Model = model;
		}

		IDoubleListModel model;

		[ReadOnly(true)]
		public IDoubleListModel Model
		{
			get
			{
				return model;
			}
			set
			{
				using (ThreadContext.Stacks["NDC"].Push("DoubleListView.Model"))
				{
					// Assigning the same model again does nothing. A null model clears the field
					// but leaves the existing controllers as they are.
					if (model != value)
					{
						model = value;
						if (model != null)
						{
							// The old controllers are disposed before new ones are made, so each
							// list box has one controller bound to the current model.
							if (leftListController != null) leftListController.Dispose();
							if (rightListController != null) rightListController.Dispose();
							leftListController = new ListBoxDragAndDropController(model.LeftList, listBoxLeft);
							rightListController = new ListBoxDragAndDropController(model.RightList, listBoxRight);
						}
					}
				}
			}
		}


		private void DoubleListView_SizeChanged(object sender, System.EventArgs e)
		{
		}

		private void buttonMoveOneRight_Click(object sender, System.EventArgs e)
		{
			using (ThreadContext.Stacks["NDC"].Push("DoubleListView.buttonMoveOneRight_Click"))
			{
				// Entries are collected before any move, so SelectedIndices is read while it still
				// matches the list. Moving inside this loop could shift the indices.
				object[] selectedItems = new object[listBoxLeft.SelectedIndices.Count];
				for (int i = 0; i < listBoxLeft.SelectedIndices.Count; i++)
				{
					selectedItems[i] = this.Model.LeftList[listBoxLeft.SelectedIndices[i]] as IMonitoredListEntry;
				}

				foreach (IMonitoredListEntry selectedItem in selectedItems)
				{
					Model.MoveItemToRightList(selectedItem);
				}
			}
		}

		private void buttonMoveAllRight_Click(object sender, System.EventArgs e)
		{
			using (ThreadContext.Stacks["NDC"].Push("DoubleListView.buttonMoveAllRight_Click"))
			{
				// This loop ends only once MoveItemToRightList takes index 0 out of LeftList. Each
				// pass moves whatever entry is first at that moment.
				while (Model.LeftList.Count > 0)
				{
					Model.MoveItemToRightList(Model.LeftList[0] as IMonitoredListEntry);
				}
			}
		}

		private void buttonMoveOneLeft_Click(object sender, System.EventArgs e)
		{
			using (ThreadContext.Stacks["NDC"].Push("DoubleListView.buttonMoveOneLeft_Click"))
			{
				// This mirrors the move-one-right handler: snapshot first, then move, so the right
				// box's indices are not read after a change.
				object[] selectedItems = new object[listBoxRight.SelectedIndices.Count];
				for (int i = 0; i < listBoxRight.SelectedIndices.Count; i++)
				{
					selectedItems[i] = Model.RightList[listBoxRight.SelectedIndices[i]] as IMonitoredListEntry;
				}

				foreach (IMonitoredListEntry selectedItem in selectedItems)
				{
					Model.MoveItemToLeftList(selectedItem);
				}
			}
		}

		private void buttonMoveAllLeft_Click(object sender, System.EventArgs e)
		{
			using (ThreadContext.Stacks["NDC"].Push("DoubleListView.buttonMoveAllLeft_Click"))
			{
				// As with move-all-right, this ends only when the model shrinks RightList on every
				// move.
				while (Model.RightList.Count > 0)
				{
					this.Model.MoveItemToLeftList(Model.RightList[0] as IMonitoredListEntry);
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose( disposing);
		}

		/// <summary>
		/// The layout is a three-column table: two 50% columns hold the list boxes and an 80-pixel
		/// middle column holds the button panel. The panel is anchored to none, so it stays
		/// centered as the control resizes.
		/// </summary>
		private void InitializeComponent()
		{
			this.listBoxLeft = new System.Windows.Forms.ListBox();
			this.listBoxRight = new System.Windows.Forms.ListBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.buttonMoveAllLeft = new System.Windows.Forms.Button();
			this.buttonMoveOneLeft = new System.Windows.Forms.Button();
			this.buttonMoveAllRight = new System.Windows.Forms.Button();
			this.buttonMoveOneRight = new System.Windows.Forms.Button();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.panel1.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// listBoxLeft
			// 
			this.listBoxLeft.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listBoxLeft.FormattingEnabled = true;
			this.listBoxLeft.Location = new System.Drawing.Point(3, 3);
			this.listBoxLeft.Name = "listBoxLeft";
			this.listBoxLeft.Size = new System.Drawing.Size(151, 413);
			this.listBoxLeft.TabIndex = 0;
			// 
			// listBoxRight
			// 
			this.listBoxRight.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listBoxRight.FormattingEnabled = true;
			this.listBoxRight.Location = new System.Drawing.Point(240, 3);
			this.listBoxRight.Name = "listBoxRight";
			this.listBoxRight.Size = new System.Drawing.Size(152, 413);
			this.listBoxRight.TabIndex = 2;
			// 
			// panel1
			// 
			this.panel1.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.panel1.Controls.Add(this.buttonMoveAllLeft);
			this.panel1.Controls.Add(this.buttonMoveOneLeft);
			this.panel1.Controls.Add(this.buttonMoveAllRight);
			this.panel1.Controls.Add(this.buttonMoveOneRight);
			this.panel1.Location = new System.Drawing.Point(160, 137);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(74, 144);
			this.panel1.TabIndex = 1;
			// 
			// buttonMoveAllLeft
			// 
			this.buttonMoveAllLeft.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.buttonMoveAllLeft.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonMoveAllLeft.Location = new System.Drawing.Point(0, 120);
			this.buttonMoveAllLeft.Name = "buttonMoveAllLeft";
			this.buttonMoveAllLeft.Size = new System.Drawing.Size(74, 22);
			this.buttonMoveAllLeft.TabIndex = 3;
			this.buttonMoveAllLeft.Text = "<<";
			this.buttonMoveAllLeft.Click += new System.EventHandler(this.buttonMoveAllLeft_Click);
			// 
			// buttonMoveOneLeft
			// 
			this.buttonMoveOneLeft.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.buttonMoveOneLeft.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonMoveOneLeft.Location = new System.Drawing.Point(0, 88);
			this.buttonMoveOneLeft.Name = "buttonMoveOneLeft";
			this.buttonMoveOneLeft.Size = new System.Drawing.Size(74, 22);
			this.buttonMoveOneLeft.TabIndex = 2;
			this.buttonMoveOneLeft.Text = "<";
			this.buttonMoveOneLeft.Click += new System.EventHandler(this.buttonMoveOneLeft_Click);
			// 
			// buttonMoveAllRight
			// 
			this.buttonMoveAllRight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.buttonMoveAllRight.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonMoveAllRight.Location = new System.Drawing.Point(0, 32);
			this.buttonMoveAllRight.Name = "buttonMoveAllRight";
			this.buttonMoveAllRight.Size = new System.Drawing.Size(74, 22);
			this.buttonMoveAllRight.TabIndex = 1;
			this.buttonMoveAllRight.Text = ">>";
			this.buttonMoveAllRight.Click += new System.EventHandler(this.buttonMoveAllRight_Click);
			// 
			// buttonMoveOneRight
			// 
			this.buttonMoveOneRight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.buttonMoveOneRight.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonMoveOneRight.Location = new System.Drawing.Point(0, 0);
			this.buttonMoveOneRight.Name = "buttonMoveOneRight";
			this.buttonMoveOneRight.Size = new System.Drawing.Size(74, 22);
			this.buttonMoveOneRight.TabIndex = 0;
			this.buttonMoveOneRight.Text = ">";
			this.buttonMoveOneRight.Click += new System.EventHandler(this.buttonMoveOneRight_Click);
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 3;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel1.Controls.Add(this.panel1, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.listBoxRight, 2, 0);
			this.tableLayoutPanel1.Controls.Add(this.listBoxLeft, 0, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 1;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(395, 419);
			this.tableLayoutPanel1.TabIndex = 3;
			// 
			// DoubleListView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Name = "DoubleListView";
			this.Size = new System.Drawing.Size(395, 419);
			this.Resize += new System.EventHandler(this.DoubleListView_SizeChanged);
			this.panel1.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}


		ListBoxDragAndDropController leftListController;
		ListBoxDragAndDropController rightListController;

		private System.Windows.Forms.ListBox listBoxLeft;
		private System.Windows.Forms.ListBox listBoxRight;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button buttonMoveAllLeft;
		private System.Windows.Forms.Button buttonMoveOneLeft;
		private System.Windows.Forms.Button buttonMoveAllRight;
		private System.Windows.Forms.Button buttonMoveOneRight;
		private TableLayoutPanel tableLayoutPanel1;
	}
}
