/*
 * A container that arranges its child controls side by side using a lazily created
 * EqualHorizontalDistributionLayoutEngine. Adding a child triggers a new layout at once. The
 * preferred size adds up the children's preferred widths with one spacing between neighbours and
 * takes the tallest child plus vertical padding. The result is then clamped to MinimumSize and
 * MaximumSize.
 */
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using log4net;

namespace Tormera.Common.Gui
{
	/// <summary>
	/// This control is intended to contain other controls so that they are more or less evenly distributed
	/// </summary>
	[Designer("System.Windows.Forms.Design.ParentControlDesigner, System.Design", typeof(System.ComponentModel.Design.IDesigner))]
	public class DistributingFrame : UserControl
	{
		private readonly ILog _logger = LogManager.GetLogger(typeof(DistributingFrame));
		private IContainer components = null;
		private LayoutEngine currentLayout;

		public DistributingFrame()
		{
			InitializeComponent();
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			// A relayout is forced on every addition, so a new button is placed before the next
			// size query.
			PerformLayout();
		}

		public override LayoutEngine LayoutEngine
		{
			get
			{
				// The engine is created on first access and then reused for every later layout
				// pass.
				return currentLayout ?? (currentLayout = new EqualHorizontalDistributionLayoutEngine());
			}
		}

		public override Size GetPreferredSize(Size proposedSize)
		{
			// 'compress' all child controls
			var size = Controls.OfType<Control>()
				.Aggregate(new Size(Padding.Horizontal, Padding.Vertical), (s, c) =>
								{
								var childPreferredSize = c.GetPreferredSize(proposedSize);
								_logger.DebugFormat("Ideal size for child control {0} is {1}", c.Name, childPreferredSize);
								var childHeight = Padding.Vertical + childPreferredSize.Height;
								if (s.Height < childHeight)
									s.Height = childHeight;
								// Spacing is added after every child and trimmed once below. For
								// example, children 75 and 60 wide give 75+S+60+S, then 135+S,
								// plus the horizontal padding from the seed.
								s.Width += childPreferredSize.Width + GuiConstants.SmallVerticalSpacing;
								return s;
							});
			// remove the spacing after the last control
			if (Controls.OfType<Control>().Any())
				size.Width -= GuiConstants.SmallVerticalSpacing;
			_logger.DebugFormat("Proposed size before adjustment is {0}", size);

			// A limit only applies when it is non-empty, meaning not both dimensions are zero.
			if (!MinimumSize.IsEmpty)
			{
				if (size.Width < MinimumSize.Width) size.Width = MinimumSize.Width;
				if (size.Height < MinimumSize.Height) size.Height = MinimumSize.Height;
			}
			if (!MaximumSize.IsEmpty)
			{
				if (size.Width > MaximumSize.Width) size.Width = MaximumSize.Width;
				if (size.Height > MaximumSize.Height) size.Height = MaximumSize.Height;
			}
			_logger.DebugFormat("Proposed size after adjustment is {0}", size);
			return size;
		}

		/// <summary>
		/// Release the resources used by the DistributingFrame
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
			this.SuspendLayout();
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "DistributingFrame";
			this.Size = new System.Drawing.Size(381, 150);
			this.ResumeLayout(false);
		}
	}
}
