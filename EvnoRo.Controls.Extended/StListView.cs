/*
 * An ObjectListView whose own Enabled property only recolors the control. Setting it to false
 * paints the background, each current item and both highlight states in button-face grey with
 * control text. Setting it to true puts back the colors that the constructor captured. The
 * constructor saves those colors before it first sets Enabled to true, so re-enabling restores the
 * list's starting defaults and not the grey.
 */
using System.Drawing;
using System.Windows.Forms;
using BrightIdeasSoftware;

namespace EvnoRo.Controls.Extended {

    public class StListView : ObjectListView {
        private readonly Color _highlightBackgroundColor;
        private Color m_HighlightForegroundColor;
        private Color m_BackColor;

        public bool Enabled {
            get { return m_Enabled; }
            set
            {
                m_Enabled = value;
                if( value == false) {
                    HighlightBackgroundColor = SystemColors.ButtonFace;
                    UnfocusedHighlightBackgroundColor = SystemColors.ButtonFace;
                    BackColor = SystemColors.ButtonFace;
                    // Each ListViewItem carries its own BackColor, so every item present now is
                    // recolored one by one.
                    foreach( ListViewItem lvitem in Items) {
                        lvitem.BackColor = SystemColors.ButtonFace;
                    }
                    HighlightForegroundColor = SystemColors.ControlText;
                    UnfocusedHighlightForegroundColor = SystemColors.ControlText;
                }
                else {
                    HighlightBackgroundColor = _highlightBackgroundColor;
                    UnfocusedHighlightBackgroundColor = _highlightBackgroundColor;
                    HighlightForegroundColor = m_HighlightForegroundColor;
                    UnfocusedHighlightForegroundColor = m_HighlightForegroundColor;
                    BackColor = m_BackColor;
                    foreach (ListViewItem lvitem in Items) {
                        lvitem.BackColor = m_BackColor;
                    }
                }
            }
        }
        private bool m_Enabled;


        public StListView() {
            UseCustomSelectionColors = true;
            // These are read before Enabled is assigned, so the saved values are the defaults and
            // never the disabled grey.
            _highlightBackgroundColor = HighlightBackgroundColorOrDefault;
            m_HighlightForegroundColor  = HighlightForegroundColorOrDefault;
            m_BackColor = BackColor;
            Enabled = true;
        }
    }
}
