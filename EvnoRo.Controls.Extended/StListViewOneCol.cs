/*
 * A one-column list view that widens its first column to the client width on every resize. It also
 * re-raises selection changes as SelEventArgs carrying the selected row's model object.
 */
using System;
using System.Windows.Forms;
using BrightIdeasSoftware;

namespace EvnoRo.Controls.Extended {
    public class StListViewOneCol : StListView {
        /// <summary>
        /// This hides the base event: the constructor subscribes to the base event and forwards it
        /// here.
        /// </summary>
        public event EventHandler SelectedIndexChanged;

        public StListViewOneCol()
        {
            Resize += OnResize;
            base.SelectedIndexChanged += OnSelectedIndexChanged;
        }

        void OnResize(object sender, EventArgs e) {
            if (sender is ObjectListView myListView) {
                // With no columns there is nothing to stretch.
                if (myListView.Columns.Count < 1) {
                    return;
                }
                myListView.Columns[0].Width = myListView.ClientRectangle.Width;
            }
        }

        private void OnSelectedIndexChanged(object sender, EventArgs e) {
            object pSelect = null;
            if( sender is ObjectListView myListView ) {
                if(myListView.SelectedItem != null) {
                    // This stays null when no single item is selected, and handlers receive that
                    // null.
                    pSelect = myListView.SelectedItem.RowObject;
                }
            }
            SelectedIndexChanged?.Invoke(sender, new SelEventArgs(pSelect));
        }
    }
}
