using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using log4net;

namespace Tormera.Common.Gui
{
	[System.Obsolete("In the context of a WPF application, use the ShowCustomQueryCommand")]
	public sealed class CustomButtonQuery : Form, ICustomButtonQuery
	{
		private Icon _messageIcon;
		private DistributingFrame distributingFrameButtons;
		private Label labelQuestion;
		private readonly ILog _logger = LogManager.GetLogger(typeof(CustomButtonQuery));
		private IContainer components = null;

		public CustomButtonQuery()
		{
			InitializeComponent();
			this.SetStandardIcon(MessageBoxIcon.Exclamation);
		}

		public CustomButtonQuery(string caption, string message, params CustomQueryButton[] buttons)
		{
			components = null;
			this.InitializeComponent();
			// Layout stays suspended until text, buttons and icon are all set, so the size is
			// worked out once from the final content.
			SuspendLayout();

			Caption = caption;
			labelQuestion.Text = message;
			Add(buttons);
			SetStandardIcon(MessageBoxIcon.Exclamation);
			// GetPreferredSize returns the current size while no icon is set, so this must come
			// after SetStandardIcon.
			Size = GetPreferredSize(Screen.PrimaryScreen.WorkingArea.Size);
			ResumeLayout();
		}

		public string Caption
		{
			get { return Text; }
			set { Text = value; }
		}

		public string Message
		{
			get { return labelQuestion.Text; }
			set { labelQuestion.Text = value; }
		}

		public new Icon Icon
		{
			get {return base.Icon;}
			set {base.Icon = value;}
		}

		public void Add(params CustomQueryButton[] buttons)
		{
			foreach (var button in buttons)
			{
				distributingFrameButtons.Controls.Add(button);
			}
			// The form only ever grows here, never shrinks. It uses the working area of the screen
			// at the form's location and adds one spacing on each side.
			var preferredSize = distributingFrameButtons.GetPreferredSize(Screen.GetWorkingArea(Location).Size);
			if (Width < preferredSize.Width)
				Width = preferredSize.Width + (2 * GuiConstants.SmallVerticalSpacing);
		}

		public bool ClearButtons()
		{
			while (distributingFrameButtons.Controls.Count > 0)
			{
				distributingFrameButtons.Controls.RemoveAt(0);
			}

			// Always returns true.
			return true;
		}

		public Button[] Buttons
		{
			get
			{
				var buttons = new Button[distributingFrameButtons.Controls.Count];
				for (var i = 0; i < buttons.Length; i++)
				{
					// A child that is not a Button gives a null entry.
					buttons[i] = distributingFrameButtons.Controls[i] as Button;
				}
				return buttons;
			}
		}

		public bool SetStandardButtons(MessageBoxButtons buttons)
		{
			this.ClearButtons();
			// A value not listed here leaves the dialog with no buttons, yet still returns true.
			switch (buttons)
			{
                case MessageBoxButtons.OK:
                    Add(new CustomQueryButton(DialogResult.OK));
                    break;

                case MessageBoxButtons.OKCancel:
                    Add(new CustomQueryButton(DialogResult.OK), new CustomQueryButton(DialogResult.Cancel));
                    break;

                case MessageBoxButtons.YesNoCancel:
                    Add(new CustomQueryButton(DialogResult.Yes), new CustomQueryButton(DialogResult.No), new CustomQueryButton(DialogResult.Cancel));
                    break;

                case MessageBoxButtons.YesNo:
                    Add(new CustomQueryButton(DialogResult.Yes), new CustomQueryButton(DialogResult.No));
                    break;

                case MessageBoxButtons.RetryCancel:
                    Add(new CustomQueryButton(DialogResult.Retry), new CustomQueryButton(DialogResult.Cancel));
                    break;

                case MessageBoxButtons.AbortRetryIgnore:
                    Add(new CustomQueryButton(DialogResult.Abort), new CustomQueryButton(DialogResult.Retry), new CustomQueryButton(DialogResult.Ignore));
                    break;
            }

            return true;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			// The icon is centred vertically in the space above the button frame. For example, a
			// frame top of 72 and an icon height of 32 give y = 20.
			e.Graphics.DrawIcon(_messageIcon, GuiConstants.SmallVerticalSpacing, (distributingFrameButtons.Top - _messageIcon.Height)/2);
		}

		/// <summary>
		/// Sets up this <see cref="CustomButtonQuery"/> using the parameters supplied, and
		/// creates the buttons using <see cref="CustomQueryButton"/> elements to create the buttons and ensure
		/// that the returned <see cref="DialogResult"/> is set accordingly.
		/// </summary>
		/// <param name="message">The message to show above the buttons</param>
		/// <param name="caption">The caption of the form, visible in the titlebar.</param>
		/// <param name="buttons">An existing button set, determines which buttons are shown.</param>
		/// <param name="icon">Identifies which Icon to show, defaults to Application.</param>
		/// <returns><see cref="DialogResult"/> - matching that of a standard <see cref="MessageBox"/> </returns>
		/// <remarks>To set buttons individually, access the <see cref="Buttons"/> property.</remarks>
		public DialogResult Show(string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			Message = message;
			Caption = caption;

			SetStandardButtons(buttons);
			SetStandardIcon(icon);
			return ShowDialog();
		}

		/// <summary>
		/// Sets the standard control properties and shows the CustomButtonQuery form as a modal.
		/// </summary>
		/// <remarks>This is a convenience method to allow replacement of existing code based around
		/// the <see cref="MessageBox"/> class.</remarks>
		/// <param name="message">The message to show above the buttons</param>
		/// <param name="caption">The caption of the form, visible in the titlebar.</param>
		/// <param name="icon">Identifies which Icon to show, defaults to Application.</param>
		/// <param name="buttons">The buttons to show.</param>
		/// <returns><see cref="DialogResult"/> - matching that of a standard <see cref="MessageBox"/> </returns>
		public DialogResult Show(string message, string caption, MessageBoxIcon icon, params CustomQueryButton[] buttons)
		{
			Message = message;
			Caption = caption;
			SetStandardIcon(icon);
			ClearButtons();
			Add(buttons);
			return ShowDialog();
		}

		private void SetStandardIcon(MessageBoxIcon icon)
		{
			switch (icon)
			{
				case MessageBoxIcon.Error:
					_messageIcon = SystemIcons.Hand;
					break;
				case MessageBoxIcon.Question:
					_messageIcon = SystemIcons.Question;
					break;
				case MessageBoxIcon.Warning:
					_messageIcon = SystemIcons.Exclamation;
					break;
				case MessageBoxIcon.Information:
					_messageIcon = SystemIcons.Asterisk;
					break;
				default:
					_messageIcon = SystemIcons.Application;
					break;
			}
			// The label starts to the right of the icon with one spacing on each side. For
			// example, a 32 wide icon gives 32 + 2 × spacing.
			labelQuestion.Left = _messageIcon.Width + (2 * GuiConstants.SmallVerticalSpacing);
			// The same icon also appears in the title bar.
			Icon = _messageIcon;

		}

		/// <summary>
		/// proposedSize is ignored. Limits come from the primary screen's working area.
		/// </summary>
		public override Size GetPreferredSize(Size proposedSize)
		{
			if (_messageIcon == null)
				return Size;
			// first calculate the max size of the form based on three quarters of the screen
			var workingArea = Screen.PrimaryScreen.WorkingArea.Size;
			_logger.DebugFormat("Calculating preferred size. Maximum available size = {0}", workingArea);
			// subtract the width of the icon, a small margin, and the frame borders
			int maximumLabelWidth = workingArea.Width*3/4 - (_messageIcon.Width + 3 * (GuiConstants.SmallVerticalSpacing + SystemInformation.FrameBorderSize.Width));
			labelQuestion.MaximumSize = new Size(maximumLabelWidth, workingArea.Height*3/4);
			_logger.DebugFormat("labelQuestion.MaximumSize = {0}", labelQuestion.MaximumSize);
			int maximumFrameWidth = workingArea.Width*3/4 -
									2*(GuiConstants.SmallVerticalSpacing + SystemInformation.FrameBorderSize.Width);
			distributingFrameButtons.MaximumSize = new Size(maximumFrameWidth, workingArea.Height*3/4);
			// now set the minimum size of the question lable 
			labelQuestion.MinimumSize = new Size(200, _messageIcon.Height);
			// and calculate the size
			var messageSize = labelQuestion.GetPreferredSize(workingArea);
			_logger.DebugFormat("messageSize = {0}", messageSize);
			var buttonSize = distributingFrameButtons.GetPreferredSize(workingArea);
			_logger.DebugFormat("buttonSize = {0}", buttonSize);
			// Stacks, top to bottom: title bar, border, margin, message, a three-spacing gap,
			// buttons, margin and border.
			var preferredHeight = SystemInformation.CaptionHeight +			// add room for titlebar
								  SystemInformation.FrameBorderSize.Height +// and again for border
								  GuiConstants.SmallVerticalSpacing + // margin
								  messageSize.Height +		// label with message text
								  (3* GuiConstants.SmallVerticalSpacing) + // margin
								  buttonSize.Height +		// buttons
								  GuiConstants.SmallVerticalSpacing +	// margin
								  SystemInformation.FrameBorderSize.Height;		// and border
			var messageAndIconWidth = messageSize.Width + _messageIcon.Size.Width + (3 * GuiConstants.SmallVerticalSpacing);
			_logger.DebugFormat("messageAndIconWidth = {0}, distributingFrameButtons.Width = {1}", messageAndIconWidth, distributingFrameButtons.Width);
			// The width is the wider of the button row and the message plus icon, with three frame
			// border widths added.
			var preferredWidth = buttonSize.Width < messageAndIconWidth ? messageAndIconWidth : buttonSize.Width;
			// and borders
			preferredWidth += 3 * SystemInformation.FrameBorderSize.Width;
			_logger.DebugFormat("SystemInformation.FrameBorderSize.Width = {0}", SystemInformation.FrameBorderSize.Width);
			_logger.DebugFormat("preferredWidth = {0}, preferredHeight = {1}", preferredWidth, preferredHeight);
			return new Size(preferredWidth, preferredHeight);
		}

		/// <summary>
		/// Release the resources used by the CustomButtonQuery
		/// </summary>
		/// <param name="disposing">If applicable dispose any managed or unmanaged resources</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}


		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomButtonQuery));
			this.labelQuestion = new System.Windows.Forms.Label();
			this.distributingFrameButtons = new Tormera.Common.Gui.DistributingFrame();
			this.SuspendLayout();
			this.labelQuestion.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.labelQuestion.AutoSize = true;
			this.labelQuestion.Location = new System.Drawing.Point(65, 9);
			this.labelQuestion.Margin = new System.Windows.Forms.Padding(0);
			this.labelQuestion.Name = "labelQuestion";
			this.labelQuestion.Size = new System.Drawing.Size(200, 13);
			this.labelQuestion.TabIndex = 0;
			this.labelQuestion.Text = "This is where the question would appear.";
			this.labelQuestion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.distributingFrameButtons.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.distributingFrameButtons.AutoSize = true;
			this.distributingFrameButtons.Location = new System.Drawing.Point(5, 72);
			this.distributingFrameButtons.Name = "distributingFrameButtons";
			this.distributingFrameButtons.Size = new System.Drawing.Size(290, 25);
			this.distributingFrameButtons.TabIndex = 1;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.ClientSize = new System.Drawing.Size(299, 100);
			this.Controls.Add(this.labelQuestion);
			this.Controls.Add(this.distributingFrameButtons);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CustomButtonQuery";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// Explicit interface members forward to Form.ShowDialog.
		/// </summary>
		DialogResult ICustomButtonQuery.ShowDialog()
		{
			return ShowDialog();
		}

		DialogResult ICustomButtonQuery.ShowDialog(IWin32Window owner)
		{
			return ShowDialog(owner);
		}
	}
}
