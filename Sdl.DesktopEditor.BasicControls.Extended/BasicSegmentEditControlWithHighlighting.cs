/*
 * A Windows Forms control that hosts a segment editor and underlines spans of its content with
 * coloured squiggly background marks. Callers give a span either as character offsets into the
 * segment's plain text or as TextLocation values. Offsets become TextLocations through the cached
 * SegmentVisitor, and GetMatchingPosition then finds the node in the editor's own document tree
 * whose item has the same content and the same index path. Any content change, whether an edit or
 * a call to ReplaceDocumentSegment, removes every mark and drops the cached visitor before
 * SegmentContentChanged is raised, so later offsets are measured against the current text.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Sdl.DesktopEditor.EditorApi;
using Sdl.DesktopEditor.EditorApi.Implementation;
using Sdl.FileTypeSupport.Framework.BilingualApi;
using EvnoRo.SDLStudio.Extended;

namespace Sdl.DesktopEditor.BasicControls.Extended
{
    public class BasicSegmentEditControlWithHighlighting : UserControl
    {
        /// <summary>
        /// The wrapped editor, created once by the constructor; every public member reads or
        /// forwards to it.
        /// </summary>
        private SegmentEditControlWrapper _editControl;

        private System.ComponentModel.IContainer components;

        public bool IsReadOnly
        {
            get
            {
                return _editControl.IsReadOnly;
            }
            set
            {
                _editControl.IsReadOnly = value;
            }
        }

        public IDocumentItemFactory ItemFactory
        {
            get
            {
                return _editControl.Document.ItemFactory;
            }
        }

        /// <summary>
        /// Built on first use from the current document segment and reset to null in
        /// OnSegmentChanged, so offsets are always measured against up-to-date text.
        /// </summary>
        SegmentVisitor _mSegmentVisitor = null;

        public SegmentVisitor SegmentTxt
        {
            get
            {
                if (_mSegmentVisitor == null)
                {
                    _mSegmentVisitor = new SegmentVisitor(GetDocumentSegment());
                }
                return _mSegmentVisitor;
            }
        }

        public event EventHandler SegmentContentChanged;

        public BasicSegmentEditControlWithHighlighting()
        {
            // Must run first: it creates the components container that InitEditControl adds the
            // editor to.
            InitializeComponent();
            InitEditControl(new EditControlDisplaySettings(), new EditControlFontSizeSettings());
        }

        /// <summary>
        /// Returns null instead of throwing when either end is null or has no matching node in the
        /// editor's tree.
        /// </summary>
        public ITextMark AddTextMark(TextLocation pFrom, TextLocation pUpTo, Color pColor)
        {
            ITextMark res = null;

            if (pFrom != null)
            {
                Position positionFrom = GetMatchingPosition(pFrom);
                if (positionFrom != null)
                {
                    if (pUpTo != null)
                    {
                        Position positionTo = GetMatchingPosition(pUpTo);
                        if (positionTo != null)
                        {
                            ContentRange range = new ContentRange(positionFrom, positionTo);
                            SquigglyLinePainter painter = new SquigglyLinePainter();
                            painter.Color = pColor;
                            res = _editControl.AddTextMark(range, TextMarkLayer.Background, painter);
                        }
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// pUpTo is inclusive, so the end location is taken one past it. For "Hello world", marking
        /// 6..10 asks for locations 6 and 11, which covers "world". Returns null when pFrom is
        /// greater than pUpTo or when either offset cannot be located.
        /// </summary>
        public ITextMark AddTextMark(int pFrom, int pUpTo, Color pColor)
        {
            ITextMark res = null;
            if (pFrom <= pUpTo)
            {
                TextLocation locationFrom = GetLocation(pFrom);
                if (locationFrom != null)
                {
                    // An offset equal to the text length still resolves, to the end of the last
                    // text run, so a mark can reach the final character.
                    TextLocation locationTo = GetLocation(pUpTo + 1);
                    if (locationTo != null)
                    {
                        res = AddTextMark(locationFrom, locationTo, pColor);
                    }
                }
            }

            return res;
        }

        public void ClearTextMark()
        {
            // The marks are copied into an array first so removing them does not change the
            // sequence being looped over.
            var editMarks = _editControl.TextMarks.ToArray();
            for (int i = 0; i < editMarks.Length; i++)
            {
                RemoveTextMark(editMarks[i]);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        public ISegment GetDocumentSegment()
        {
            // Gives null when the document content is not an ISegment.
            return _editControl.Document.Content as ISegment;
        }

        private TextLocation GetLocation(int pPos)
        {
            return SegmentTxt.GetLocation(pPos);
        }

        private Position GetMatchingPosition(TextLocation location)
        {
            if (location == null)
                return null;

            // A location past the last child has no item. In that case the enclosing container is
            // used and isBack selects its end node rather than its start node.
            IAbstractMarkupData item = location.Location.ItemAtLocation;

            bool isBack = false;
            if (item == null)
            {
                item = location.Location.BottomLevel.Parent as IAbstractMarkupData;
                if (item == null)
                    return null;

                isBack = true;
            }

            ClonedMarkupDataNodeFinder clonedMarkupDataNodeFinder = new ClonedMarkupDataNodeFinder(item);
            INode node = _editControl.Document.RootContainer.Find(clonedMarkupDataNodeFinder.IsItem, true);
            IAbstractContentNode contentNode = node as IAbstractContentNode;

            if (node != null && contentNode == null)
            {
                if (node is IAbstractContainerNode containerNode)
                    contentNode = isBack ? containerNode.EndNode : containerNode.StartNode;
            }

            if (contentNode == null)
                return null;

            // A text offset is applied only when the matched node is a text node. Otherwise the
            // position sits at the node itself.
            if (location.TextOffset > 0)
            {
                if (contentNode is ITextNode textNode)
                    return new Position(textNode, location.TextOffset);
            }

            return new Position(contentNode);
        }

        private void InitEditControl(EditControlDisplaySettings displaySettings, EditControlFontSizeSettings fontSettings)
        {
            _editControl = new SegmentEditControlWrapper(displaySettings, fontSettings);
            // Layout is suspended on both controls while the editor is added and docked, so fill
            // docking is applied in a single layout pass.
            _editControl.SuspendLayout();
            SuspendLayout();
            Controls.Add(_editControl);
            _editControl.Dock = System.Windows.Forms.DockStyle.Fill;
            _editControl.ResumeLayout(false);
            _editControl.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
            // Every content change is routed through OnSegmentChanged, which keeps the marks and
            // the cached visitor consistent.
            _editControl.Document.ContentChanged += OnSegmentChanged;
            // Registering the editor in components lets Dispose(true) dispose it together with
            // this control.
            components.Add(_editControl);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        /// <summary>
        /// Does nothing if either end cannot be mapped to a position in the editor.
        /// </summary>
        public void MoveSelection(TextLocation fromLocation, TextLocation uptoLocation)
        {
            Position positionFrom = GetMatchingPosition(fromLocation);
            Position positionTo = GetMatchingPosition(uptoLocation);
            if (positionFrom != null && positionTo != null)
            {
                _editControl.Selection.MoveTo(new ContentRange(positionFrom, positionTo));
            }
        }

        private void OnSegmentChanged(object sender, FrameworkDocumentContentChangedEventArgs e)
        {
            // Marks and the cache are cleared before the event is raised, so handlers that add new
            // marks work against fresh content.
            ClearTextMark();
            _mSegmentVisitor = null;
            SegmentContentChanged?.Invoke(this, e);
        }

        public void RedrawControl()
        {
            _editControl.RedrawAfterContentChange();
        }

        public void RemoveTextMark(ITextMark pMark)
        {
            _editControl.RemoveTextMark(pMark);
        }

        public void ReplaceDocumentSegment(ISegment segment)
        {
            // Existing marks refer to the old content, so they are removed first. The editor
            // receives segment.Clone() rather than segment itself, and a null segment throws.
            ClearTextMark();
            _editControl.Document.ReplaceContentContainer(segment.Clone() as ISegment);
            _editControl.RedrawAfterContentChange();
        }

        /// <summary>
        /// The `new` modifier hides Control.Update, so this behaviour applies only to calls made
        /// through this type. From another thread it re-invokes itself on the editor's UI thread
        /// and then redraws.
        /// </summary>
        public new void Update()
        {
            if (_editControl.InvokeRequired)
            {
                _editControl.Invoke(new Action(Update));
            }
            else
            {
                _editControl.Redraw();
                base.Update();
            }
        }
    }
}
