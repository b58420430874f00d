/*
 * Lays out a container's visible children in one row at the top of its display rectangle. Children
 * are spread evenly when the free width is small. When the free width is large, gaps are capped at
 * MaximumSpacing and the whole row is centered. Auto-sized children are first resized to their
 * preferred size. An auto-sized container is widened to fit the children plus MinimumSpacing
 * around and between them.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Layout;

namespace Tormera.Common.Gui
{
    class EqualHorizontalDistributionLayoutEngine : LayoutEngine
    {
        public EqualHorizontalDistributionLayoutEngine()
        {
            // These defaults are used until callers set other spacings.
            MaximumSpacing = 30;
            MinimumSpacing = GuiConstants.SmallVerticalSpacing;
        }
        public override bool Layout(object container, LayoutEventArgs layoutEventArgs)
        {
            // The container must be a Control. Any other object makes the next line throw.
            Control parentControl = container as Control;
            Rectangle displayRectangle = parentControl.DisplayRectangle;
            Point displayRectangleLocation = displayRectangle.Location;
            int numberOfVisibleChildren = 0;

            List<Control> visibleChildren = parentControl.Controls.OfType<Control>().Where(p => p.Visible).ToList();

            // The total is MinimumSpacing plus each child's width plus MinimumSpacing. For
            // children 100 and 50 wide with spacing 5, that is 5 + 105 + 55 = 165.
            int totalWidthOfChildren = visibleChildren
                .Aggregate
                (MinimumSpacing,
                 (w, c) =>
                     {
                         if (c.AutoSize)
                         {
                             c.Size = c.GetPreferredSize(Screen.PrimaryScreen.WorkingArea.Size);
                         }

                         return w + (c.Width + MinimumSpacing);
                     });

            // The container only grows here, and only when AutoSize is set. It is never shrunk.
            if (displayRectangle.Width < totalWidthOfChildren && parentControl.AutoSize)
            {
                parentControl.Width = totalWidthOfChildren;
            }

            // This is the display width minus all child widths. It also counts the visible
            // children for the gap count.
            int totalSpaceForSpacing = visibleChildren.Aggregate(displayRectangle.Width,
                                    (w, c) =>
                                        {
                                            numberOfVisibleChildren++;
                                            return w - c.Width;
                                        });

            if (visibleChildren.Count > 0)
            {

                if (visibleChildren.Count > 1)
                {
                    // get spacing (spread spacing out if more space is left over than is needed for MaximumSpacing)
                    if (totalSpaceForSpacing > MaximumSpacing * (numberOfVisibleChildren - 1))
                    {
                        // Example: width 400 with three 100-wide children leaves 100 for two gaps.
                        // Since 100 > 30 × 2, spaceForSpacing is 40, the row shifts right by 20,
                        // and each gap is 30.
                        int spaceForSpacing = totalSpaceForSpacing - ((MaximumSpacing * (numberOfVisibleChildren - 1))); // numberOfVisibleChildren-1 because there are only n-1 spaces where n = number of children.
                        displayRectangleLocation.X += spaceForSpacing / 2;
                        totalSpaceForSpacing = MaximumSpacing;
                    }
                    else
                    {
                        // Integer division drops the remainder: 21 pixels over two gaps gives gaps
                        // of 10. If the children are wider than the area, the value is negative
                        // and the children overlap.
                        totalSpaceForSpacing = totalSpaceForSpacing / (numberOfVisibleChildren - 1);
                    }
                }
                else
                {
                    // center the one visible child
                    displayRectangleLocation.X += totalSpaceForSpacing / 2;
                }

                foreach (Control c in visibleChildren)
                {
                    // Children are placed left to right in collection order, each followed by the
                    // chosen gap.
                    c.Location = displayRectangleLocation;
                    displayRectangleLocation.X += c.Width;
                    displayRectangleLocation.X += totalSpaceForSpacing; // for the next item (and at the end, for parental autosize calculation)
                }
            }



            return false; // false because we do not want to propagate any changes made by this layout engine
        }

        /// <summary>
        /// MaximumSpacing caps the gap only when the free width exceeds it. MinimumSpacing only
        /// affects the width used for auto-sizing the container.
        /// </summary>
        public int MaximumSpacing { get; set; }
        public int MinimumSpacing { get; set; }
    }
}
