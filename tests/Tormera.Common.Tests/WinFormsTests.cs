/*
 * Tests exercise the WinForms controls, type editors and control extensions on real control
 * instances. The DoubleListView and its drag-and-drop controller are covered, along with the flags
 * and file editors, the multi-selection and enum combo controls, the container-built button query,
 * DistributingFrame, AttachBelow and AddViewButtons. Protected handlers such as OnDragDrop and
 * OnMouseDown are called through reflection, so events are raised without real mouse input.
 * DropDownService takes the editor-service role: it runs an editor's drop-down synchronously so a
 * test can change the ticks before EditValue returns.
 */
using System;
using System.Collections;
using System.ComponentModel.DataAnnotations;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Tormera.Common.Gui;
using Tormera.Common.Registration;
using Xunit;

namespace Tormera.Common.Tests
{
    // The WinForms controls under Mono; they need a display (run under xvfb-run). No modal dialog
    // is shown: forms are created, or shown modelessly, and disposed.
    public class WinFormsTests
    {
        /// <summary>
        /// Values 1, 4 and 8 leave 2 unused, so B | C is 12, and zero means no flag at all.
        /// </summary>
        [Flags]
        public enum Sides { A = 1, B = 4, C = 8 }

        /// <summary>
        /// The display names differ from the member names, so the combo test can tell which one is
        /// shown.
        /// </summary>
        public enum Colour { [Display(Name = "Bright red")] Red, [Display(Name = "Deep blue")] Blue }

        // The PropertyGrid's editor service: runs the drop-down at once.
        private sealed class DropDownService : IWindowsFormsEditorService, IServiceProvider
        {
            /// <summary>
            /// The default does nothing, so EditValue sees the list exactly as the editor built it.
            /// Tests replace this to change the ticks.
            /// </summary>
            public Action<CheckedListBox> OnDropDown = _ => { };
            public void CloseDropDown() { }
            /// <summary>
            /// Takes the single CheckedListBox among the drop-down control's direct children and
            /// hands it to OnDropDown. Single throws if there is none or more than one.
            /// </summary>
            public void DropDownControl(Control control) => OnDropDown(control.Controls.OfType<CheckedListBox>().Single());
            public DialogResult ShowDialog(Form dialog) => DialogResult.None;
            /// <summary>
            /// Answers only for the editor-service type, returning itself, so the editor receives
            /// this object as its service.
            /// </summary>
            public object GetService(Type serviceType) => serviceType == typeof(IWindowsFormsEditorService) ? this : null;
        }

        /// <summary>
        /// Searches every descendant by Name. Single fails the test if the name is missing or
        /// repeated.
        /// </summary>
        private static T Child<T>(Control parent, string name) where T : Control
            => (T)parent.Controls.Find(name, true).Single();

        private static void Drop(ListBox target, IMonitoredList source, IMonitoredListEntry entry)
        {
            // Mono hands the drop handler the dragged object itself, not wrapped in a DataObject.
            var data = new ListMoveDataObject(source, entry);
            // OnDragDrop is protected, so it is invoked through reflection. The event uses key
            // state 0, point 1,1, and Move as both the allowed and the chosen effect.
            typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(target, new object[] { new DragEventArgs(data, 0, 1, 1, DragDropEffects.Move, DragDropEffects.Move) });
        }

        [Fact]
        public void DoubleListView_MovesTheSelectedEntryRightAndDropsIntoTheCurrentModelOnly()
        {
            var model = new DoubleListModel();
            foreach (var name in new[] { "Year", "Month", "Day" }) model.LeftList.Add(new DoubleListDirectoryEntry(name, null));
            using (var form = new Form())
            {
                var view = new DoubleListView(model) { Dock = DockStyle.Fill };
                form.Controls.Add(view);
                form.Show();
                var left = Child<ListBox>(view, "listBoxLeft");
                left.ClearSelected();
                // Only index 1, "Month", is selected when the move-one-right button is clicked.
                left.SetSelected(1, true);
                Child<Button>(view, "buttonMoveOneRight").PerformClick();
                Assert.Equal(new[] { "Month" }, model.RightList.Cast<IMonitoredListEntry>().Select(e => e.Text));
                Assert.Equal(2, model.LeftList.Count);

                // A second model: the old controllers are gone, so a drop lands in the new model only.
                var second = new DoubleListModel();
                second.LeftList.Add(new DoubleListDirectoryEntry("Station", null));
                // Swapping the model is the step under test: the drop below must reach the new
                // model only.
                view.Model = second;
                var station = (IMonitoredListEntry)second.LeftList[0];
                // Confirms the data object reports an entry under the IMonitoredListEntry type
                // before the drop relies on it.
                Assert.True(new ListMoveDataObject(second.LeftList, station).GetDataPresent(typeof(IMonitoredListEntry)));
                Drop(Child<ListBox>(view, "listBoxRight"), second.LeftList, station);
                Assert.Single(second.RightList);
                Assert.Empty(second.LeftList);
                // The first model still holds only "Month" on its right, so nothing tied to it
                // reacted to the drop.
                Assert.Single(model.RightList);
            }
        }

        [Fact]
        public void ListBoxDragAndDrop_PressOnEmptySpaceForgetsTheItemClickedBefore()
        {
            var model = new DoubleListModel();
            model.LeftList.Add(new DoubleListDirectoryEntry("Year", null));
            using (var form = new Form())
            {
                var listBox = new ListBox { Height = 100 };
                form.Controls.Add(listBox);
                form.Show();
                // The controller watches this list box. The test later reads its private
                // currentDragObject and disposes it at the end.
                var controller = new ListBoxDragAndDropController(model.LeftList, listBox);
                var onMouseDown = typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance);
                // A click on the item without dragging, then a press below the last item.
                onMouseDown.Invoke(listBox, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
                // In a 100 px high box with one item, y = 90 lies below that item, so this press
                // hits no entry.
                onMouseDown.Invoke(listBox, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 90, 0) });
                // A null field means the earlier press on "Year" was forgotten once the press
                // landed on empty space.
                Assert.Null(typeof(ListBoxDragAndDropController).GetField("currentDragObject", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(controller));
                controller.Dispose();
            }
        }

        [Fact]
        public void EnumFlagsEditor_KeepsTheValueOnOpenAndCloseAndAllowsNoFlags()
        {
            var editor = new EnumFlagsEditor();
            var service = new DropDownService();
            // With the default OnDropDown nothing is changed, so B | C is returned unchanged.
            Assert.Equal(Sides.B | Sides.C, editor.EditValue(null, service, Sides.B | Sides.C));

            // Unticks every entry. The result is zero rather than the old value, so an empty flag
            // set is accepted.
            service.OnDropDown = list => { for (var i = 0; i < list.Items.Count; i++) list.SetItemChecked(i, false); };
            Assert.Equal((Sides)0, editor.EditValue(null, service, Sides.B | Sides.C));
        }

        [Fact]
        public void FileEditor_WithoutOptionsUsesTheDefaultAllFilesFilter()
        {
            // FileEditor takes this filter for every property without its own FileEditorOptions.
            Assert.Equal("All files (*.*)|*.*", new FileEditorOptionsAttribute().GetFilter());
        }

        [Fact]
        public void MultiSelectionControl_TicksTheGivenValuesAndJoinsTheTickedOnes()
        {
            // Items come back sorted. The comma-joined string "Banana,Cherry" ticks exactly those
            // two.
            using (var control = new MultiSelectionControl(new[] { "Cherry", "Apple", "Banana" }, "Banana,Cherry"))
            {
                Assert.Equal(new[] { "Apple", "Banana", "Cherry" }, control.Items);
                Assert.Equal("Banana,Cherry", control.SelectedItems);
                // After sorting, index 0 is "Apple", so ticking it puts "Apple" first in the
                // joined text, which follows item order.
                control.Controls.OfType<CheckedListBox>().Single().SetItemChecked(0, true);
                Assert.Equal("Apple,Banana,Cherry", control.SelectedItems);
            }
        }

        [Fact]
        public void GlobalizedEnumerationCombo_ShowsDisplayNamesAndSelectsByValue()
        {
            using (var form = new Form())
            {
                var combo = new GlobalizedEnumerationCombo();
                form.Controls.Add(combo);
                combo.Enumeration = typeof(Colour);
                combo.CurrentEnumerationValue = Colour.Blue;

                // Each item is a DictionaryEntry whose Key is the enum member's Display name.
                Assert.Equal(new object[] { "Bright red", "Deep blue" }, combo.Items.Cast<DictionaryEntry>().Select(e => e.Key));
                Assert.Equal(Colour.Blue, combo.CurrentEnumerationValue);
                // Selecting by enum value shows that value's display name as the combo text.
                Assert.Equal("Deep blue", combo.Text);
            }
        }

        [Fact]
        public void CustomButtonQuery_FromTheContainerGetsCaptionedStandardButtons()
        {
            // Resolving from a container built on ControlsRegistry shows the registration works.
            // The query is a Form, so the cast lets using dispose it.
            var query = new StructureMap.Container(new ControlsRegistry()).GetInstance<ICustomButtonQuery>();
            using ((Form)query)
            {
                query.SetStandardButtons(MessageBoxButtons.YesNoCancel);
                Assert.Equal(new[] { "Yes", "No", "Cancel" }, query.Buttons.Select(b => b.Text));
                // Each button's DialogResult has the same name as its caption, in the same order.
                Assert.Equal(new[] { "Yes", "No", "Cancel" }, query.Buttons.Select(b => b.DialogResult.ToString()));
            }
        }

        [Fact]
        public void DistributingFrame_CentresTheRowAndCapsTheGap()
        {
            using (var frame = new DistributingFrame { Size = new Size(150, 30) })
            {
                frame.Controls.Add(new Button { Width = 50 });
                frame.Controls.Add(new Button { Width = 50 });
                // Runs layout now, without showing the frame. Two 50 px buttons in a 150 px frame
                // leave the 50 px the assertion splits.
                frame.PerformLayout();
                // 50 px left over: a 30 px gap and 10 px on each side.
                Assert.Equal(new[] { 10, 90 }, frame.Controls.Cast<Control>().Select(c => c.Left));
            }
        }

        [Fact]
        public void AttachBelow_FollowsTheControlAboveOnceAddedToTheContainer()
        {
            using (var panel = new Panel())
            {
                var above = new Button { Top = 10, Height = 20, Margin = new Padding(3) };
                var below = new Button { Margin = new Padding(5) };
                panel.Controls.Add(above);
                // AttachBelow is called before "below" joins the panel, and the link still takes
                // effect once it is added.
                below.AttachBelow(above);
                panel.Controls.Add(below);
                // Growing the control above moves "below" as well, so the link follows later size
                // changes, not only the first layout.
                above.Height = 40;
                // 10 + 40, then above's bottom margin 3 and below's top margin 5.
                Assert.Equal(58, below.Top);
            }
        }

        [Fact]
        public void ListViewViewButtons_SwitchTheListViewMode()
        {
            using (var listView = new ListView { View = View.Details })
            using (var strip = new ToolStrip())
            {
                // Adds a drop-down button as the strip's first item. In its menu, entry 0 switches
                // to List and entry 4 switches to Tile.
                listView.AddViewButtons(strip);
                var menu = ((ToolStripDropDownButton)strip.Items[0]).DropDown;
                menu.Items[0].PerformClick();
                Assert.Equal(View.List, listView.View);
                menu.Items[4].PerformClick();
                Assert.Equal(View.Tile, listView.View);
            }
        }
    }
}
