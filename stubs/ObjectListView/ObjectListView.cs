/*
 * Stand-in for the ObjectListView library (BrightIdeasSoftware), which NuGet does not serve here:
 * a ListView that shows objects, one row each, with the members that the project's list controls
 * and their designer code call. The ListView itself draws the rows.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    public class ObjectListView : ListView, System.ComponentModel.ISupportInitialize
    {
        public enum ColumnSelectBehaviour
        {
            None,
            InlineMenu,
            Submenu,
            ModelDialog
        }

        public List<OLVColumn> AllColumns { get; } = new List<OLVColumn>();

        /// <summary>
        /// These settings are only stored and change nothing here, while in ObjectListView they
        /// shape cell editing, grouping, search, the header menus and sorting; clicking a column
        /// header does not sort the rows in this stub.
        /// </summary>
        public bool CellEditUseWholeCell { get; set; }
        public bool HasCollapsibleGroups { get; set; }
        public bool IsSearchOnSortColumn { get; set; }
        public int RowHeight { get; set; }
        public bool SelectColumnsMenuStaysOpen { get; set; }
        public bool SelectColumnsOnRightClick { get; set; }
        public ColumnSelectBehaviour SelectColumnsOnRightClickBehaviour { get; set; }
        public bool ShowFilterMenuOnRightClick { get; set; }
        public bool ShowHeaderInAllViews { get; set; }
        public bool ShowSortIndicators { get; set; }
        public bool SortGroupItemsByPrimaryColumn { get; set; }
        public bool UpdateSpaceFillingColumnsWhenDraggingColumnDivider { get; set; }
        public bool UseCustomSelectionColors { get; set; }

        /// <summary>
        /// Kept as set: the ListView draws the rows itself, so that they show their text
        /// </summary>
        public new bool OwnerDraw { get; set; }

        public Color HighlightBackgroundColor { get; set; }
        public Color HighlightForegroundColor { get; set; }
        public Color UnfocusedHighlightBackgroundColor { get; set; }
        public Color UnfocusedHighlightForegroundColor { get; set; }
        public Color SelectedBackColor { get; set; }
        public Color SelectedForeColor { get; set; }
        public Color UnfocusedSelectedBackColor { get; set; }
        public Color UnfocusedSelectedForeColor { get; set; }

        public Color HighlightBackgroundColorOrDefault
        {
            get { return HighlightBackgroundColor.IsEmpty ? SystemColors.Highlight : HighlightBackgroundColor; }
        }

        public Color HighlightForegroundColorOrDefault
        {
            get { return HighlightForegroundColor.IsEmpty ? SystemColors.HighlightText : HighlightForegroundColor; }
        }

        public int SelectedIndex
        {
            get { return SelectedIndices.Count > 0 ? SelectedIndices[0] : -1; }
            set
            {
                SelectedItems.Clear();
                if (value >= 0 && value < Items.Count)
                {
                    Items[value].Selected = true;
                }
            }
        }

        public OLVListItem SelectedItem
        {
            get { return SelectedItems.Count > 0 ? SelectedItems[0] as OLVListItem : null; }
        }

        public void AddObject(object modelObject)
        {
            OLVListItem item = new OLVListItem(modelObject);
            for (int i = 0; i < Columns.Count; i++)
            {
                string text = (Columns[i] as OLVColumn)?.GetStringValue(modelObject) ?? "";
                if (i == 0)
                {
                    item.Text = text;
                }
                else
                {
                    item.SubItems.Add(text);
                }
            }
            Items.Add(item);
        }

        public void ClearObjects()
        {
            Items.Clear();
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class OLVColumn : ColumnHeader
    {
        public string AspectName { get; set; }
        public Rectangle? CellPadding { get; set; }
        public bool Groupable { get; set; }
        public bool Hideable { get; set; }
        public bool IsEditable { get; set; }
        public bool Searchable { get; set; }
        public bool ShowTextInHeader { get; set; }
        public bool Sortable { get; set; }
        public bool UseFiltering { get; set; }
        public bool WordWrap { get; set; }

        /// <summary>
        /// The value of the object's property that AspectName names, as text
        /// </summary>
        public string GetStringValue(object rowObject)
        {
            // Only a public property named by the whole AspectName is read, so a dotted path, a
            // field name or a method name gives an empty string; ObjectListView's own lookup
            // follows dotted paths and reads fields and methods too.
            object value = rowObject?.GetType().GetProperty(AspectName ?? "")?.GetValue(rowObject, null);
            return value?.ToString() ?? "";
        }
    }

    public class OLVListItem : ListViewItem
    {
        public OLVListItem(object modelObject)
        {
            RowObject = modelObject;
        }

        public object RowObject { get; set; }
    }
}
