/*
 * Stand-in for the Sdl host's segment editor control, which can't be had here: a plain control that
 * shows one segment on one line (a tag as its tag text), underlines its text marks, shows the
 * selection and the caret, and takes a typed character or Backspace at the caret into the text there.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Sdl.DesktopEditor.EditorApi;
using Sdl.DesktopEditor.EditorApi.Implementation;

namespace Sdl.DesktopEditor.BasicControls
{
    public class EditSelection
    {
        private readonly SegmentEditControl m_Control;

        internal EditSelection(SegmentEditControl pControl)
        {
            m_Control = pControl;
        }

        public ContentRange Range { get; private set; }

        public void MoveTo(ContentRange range)
        {
            Range = range;
            m_Control.Invalidate();
        }
    }

    public class SegmentEditControl : Control
    {
        private readonly List<ITextMark> m_TextMarks = new List<ITextMark>();
        private readonly EditControlDisplaySettings m_DisplaySettings;

        public SegmentEditControl(EditControlDisplaySettings displaySettings, EditControlFontSizeSettings fontSettings)
        {
            m_DisplaySettings = displaySettings;
            Font = new Font(FontFamily.GenericSansSerif, fontSettings.FontSize);
            BackColor = SystemColors.Window;
            SetStyle(ControlStyles.Selectable | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            Selection = new EditSelection(this);
            Document = new FrameworkDocument();
            Document.ContentChanged += (s, e) => Invalidate();
        }

        public FrameworkDocument Document { get; private set; }

        public EditSelection Selection { get; private set; }

        public bool IsReadOnly { get; set; }

        public IEnumerable<ITextMark> TextMarks
        {
            get { return m_TextMarks; }
        }

        /// <summary>
        /// The layer argument is ignored and every mark is drawn as a squiggle under the text after
        /// the text is drawn, whereas the host's editor draws a mark in the layer it is given.
        /// </summary>
        public ITextMark AddTextMark(ContentRange range, TextMarkLayer layer, SquigglyLinePainter painter)
        {
            TextMark mark = new TextMark(range, painter);
            m_TextMarks.Add(mark);
            Invalidate();
            return mark;
        }

        public void RemoveTextMark(ITextMark mark)
        {
            m_TextMarks.Remove(mark);
            Invalidate();
        }

        public void Redraw()
        {
            Invalidate();
        }

        public void RedrawAfterContentChange()
        {
            Invalidate();
        }

        /// <summary>
        /// The shown text, and the index in it where each content node starts
        /// </summary>
        private string GetDisplay(out Dictionary<IAbstractContentNode, int> pNodeStarts)
        {
            pNodeStarts = new Dictionary<IAbstractContentNode, int>();
            string display = "";
            foreach (IAbstractContentNode node in Document.RootContainer.ContentNodes())
            {
                pNodeStarts[node] = display.Length;
                display += node is ITextNode text ? text.Text : ((TagNode)node).TagText;
            }
            return display;
        }

        private static int IndexOf(Position pPosition, Dictionary<IAbstractContentNode, int> pNodeStarts)
        {
            int start;
            return pPosition != null && pPosition.Node != null && pNodeStarts.TryGetValue(pPosition.Node, out start) ? start + pPosition.Offset : -1;
        }

        private Position GetCaret()
        {
            Position caret = Selection.Range?.End;
            if (caret?.Node is ITextNode)
            {
                return caret;
            }
            ITextNode last = Document.RootContainer.ContentNodes().OfType<ITextNode>().LastOrDefault();
            return last == null ? null : new Position(last, last.Text.Length);
        }

        /// <summary>
        /// A click here only takes focus and never moves the caret or the selection, unlike the
        /// host's editor, where a click places the caret at the clicked point.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            base.OnMouseDown(e);
        }

        protected override bool IsInputChar(char charCode)
        {
            return true;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            Position caret = GetCaret();
            if (IsReadOnly || caret == null || (char.IsControl(e.KeyChar) && e.KeyChar != '\b'))
            {
                return;
            }
            ITextNode node = (ITextNode)caret.Node;
            int offset = caret.Offset;
            if (e.KeyChar == '\b')
            {
                if (offset == 0)
                {
                    return;
                }
                node.Text = node.Text.Remove(--offset, 1);
            }
            else
            {
                node.Text = node.Text.Insert(offset++, e.KeyChar.ToString());
            }
            Position position = new Position(node, offset);
            Selection.MoveTo(new ContentRange(position, position));
            e.Handled = true;
            Document.OnContentChanged();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Dictionary<IAbstractContentNode, int> nodeStarts;
            string display = GetDisplay(out nodeStarts);
            StringFormat format = new StringFormat(StringFormat.GenericTypographic);
            format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
            Func<int, float> xAt = i => 4 + (i <= 0 ? 0 : e.Graphics.MeasureString(display.Substring(0, Math.Min(i, display.Length)), Font, PointF.Empty, format).Width);
            float top = 4, bottom = top + Font.GetHeight(e.Graphics);

            if (Selection.Range != null)
            {
                int from = IndexOf(Selection.Range.Start, nodeStarts), upto = IndexOf(Selection.Range.End, nodeStarts);
                if (from >= 0 && upto > from)
                {
                    e.Graphics.FillRectangle(SystemBrushes.Highlight, xAt(from), top, xAt(upto) - xAt(from), bottom - top);
                }
            }
            foreach (IAbstractContentNode node in Document.RootContainer.ContentNodes())
            {
                bool isTag = !(node is ITextNode);
                string text = isTag ? ((TagNode)node).TagText : ((ITextNode)node).Text;
                using (Brush brush = new SolidBrush(isTag ? m_DisplaySettings.TagColor : ForeColor))
                {
                    e.Graphics.DrawString(text, Font, brush, xAt(nodeStarts[node]), top, format);
                }
            }
            foreach (TextMark mark in m_TextMarks.OfType<TextMark>())
            {
                int from = IndexOf(mark.Range.Start, nodeStarts), upto = IndexOf(mark.Range.End, nodeStarts);
                using (Pen pen = new Pen(mark.Painter.Color, 2))
                {
                    for (float x = xAt(from); from >= 0 && x < xAt(upto); x += 4)
                    {
                        e.Graphics.DrawLine(pen, x, bottom + 2, x + 2, bottom);
                        e.Graphics.DrawLine(pen, x + 2, bottom, x + 4, bottom + 2);
                    }
                }
            }
            if (Focused)
            {
                float x = xAt(IndexOf(GetCaret(), nodeStarts));
                e.Graphics.DrawLine(SystemPens.WindowText, x, top, x, bottom);
            }
        }
    }
}
