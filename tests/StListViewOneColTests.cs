/*
 * Tests a one-column ObjectListView subclass bound to a small Row type. CreateList builds a
 * details-view list whose single column reads each row's Description. The tests check the object
 * reported on selection, and the colours used while disabled and after re-enabling.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BrightIdeasSoftware;
using EvnoRo.Controls.Extended;
using Xunit;

namespace Tests
{
    public class StListViewOneColTests
    {
        public class Row
        {
            public string Description { get; set; }
        }

        private static StListViewOneCol CreateList(params Row[] rows)
        {
            var list = new StListViewOneCol { View = View.Details };
            // Creates the control and its handle before the column and rows are added, as on a
            // form already shown.
            list.CreateControl();
            list.Columns.Add(new OLVColumn { AspectName = "Description" });
            foreach (var row in rows)
            {
                list.AddObject(row);
            }
            return list;
        }

        [Fact]
        public void SelectingARowTellsItsObject()
        {
            var second = new Row { Description = "second" };
            var list = CreateList(new Row { Description = "first" }, second);
            var selected = new List<object>();
            // The event arguments are cast to SelEventArgs to read the row object. Every event is
            // recorded and only the latest entry is checked.
            list.SelectedIndexChanged += (s, e) => selected.Add(((SelEventArgs)e).SelectItem);

            list.SelectedIndex = 1;
            Assert.Same(second, selected[selected.Count - 1]);
            Assert.Equal("second", list.SelectedItem.Text);
            // Index -1 clears the selection, and the last reported object is then null.
            list.SelectedIndex = -1;
            Assert.Null(selected[selected.Count - 1]);
        }

        [Fact]
        public void DisablingGreysTheListAndEnablingGivesItsColoursBack()
        {
            var list = CreateList(new Row { Description = "first" });

            // Disabling paints the list, its item and the highlight in the button face colour,
            // with plain control text for unfocused highlights.
            list.Enabled = false;
            Assert.Equal(SystemColors.ButtonFace, list.BackColor);
            Assert.Equal(SystemColors.ButtonFace, list.Items[0].BackColor);
            Assert.Equal(SystemColors.ButtonFace, list.HighlightBackgroundColor);
            Assert.Equal(SystemColors.ControlText, list.UnfocusedHighlightForegroundColor);

            // Re-enabling gives back the window background and the system highlight colours.
            list.Enabled = true;
            Assert.Equal(SystemColors.Window, list.BackColor);
            Assert.Equal(SystemColors.Window, list.Items[0].BackColor);
            Assert.Equal(SystemColors.Highlight, list.UnfocusedHighlightBackgroundColor);
            Assert.Equal(SystemColors.HighlightText, list.HighlightForegroundColor);
        }
    }
}
