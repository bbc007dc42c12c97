/*
 * Tests a segment editor with highlighting against one sample segment, "He saw the the cat.",
 * which has a bold pair around "saw the". SegmentVisitor flattens a segment into one string and
 * maps a character offset back to a text node and an offset inside it. The editor tests place
 * marks and selections by offset or location and read back where the inner edit control put them.
 * The At helpers render a location as "node text@offset", so each assertion checks the node and
 * the offset at once.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Sdl.DesktopEditor.BasicControls;
using Sdl.DesktopEditor.BasicControls.Extended;
using Sdl.DesktopEditor.EditorApi;
using Sdl.FileTypeSupport.Framework.BilingualApi;
using Xunit;

namespace Tests
{
    public class SegmentEditorTests
    {
        /// <summary>
        /// "He &lt;b&gt;saw the&lt;/b&gt; the cat."
        /// </summary>
        public static Segment CreateSegment()
        {
            // The pair's markup adds no characters to the flattened text, so offsets 3 to 9 lie
            // inside "saw the" and offset 10 starts " the cat.".
            var segment = new Segment();
            segment.Add(new Text("He "));
            var tagPair = new TagPair("<b>", "</b>");
            tagPair.Add(new Text("saw the"));
            segment.Add(tagPair);
            segment.Add(new Text(" the cat."));
            return segment;
        }

        private static string At(TextLocation location)
        {
            return ((IText)location.Location.ItemAtLocation).Properties.Text + "@" + location.TextOffset;
        }

        private static string At(Position position)
        {
            return ((ITextNode)position.Node).Text + "@" + position.Offset;
        }

        private static BasicSegmentEditControlWithHighlighting CreateEditor(out SegmentEditControl editControl)
        {
            var editor = new BasicSegmentEditControlWithHighlighting();
            editor.ReplaceDocumentSegment(CreateSegment());
            // Relies on the inner edit control being the editor's first child control.
            editControl = (SegmentEditControl)editor.Controls[0];
            return editor;
        }

        [Fact]
        public void SegmentVisitorGivesTheTextAndItsLocations()
        {
            var visitor = new SegmentVisitor(CreateSegment());
            Assert.Equal("He saw the the cat.", visitor.Text.ToString());
            // Offset 5 minus the 3 characters of "He " gives offset 2 in the tagged text. At a
            // boundary such as 3 or 10, the location goes to the start of the following node.
            Assert.Equal("saw the@2", At(visitor.GetLocation(5)));
            Assert.Equal("saw the@0", At(visitor.GetLocation(3)));
            Assert.Equal(" the cat.@0", At(visitor.GetLocation(10)));
            // Offset 19, the full text length, still gives the end of the last node; 20 or -1
            // gives null.
            Assert.Equal(" the cat.@9", At(visitor.GetLocation(19)));
            Assert.Null(visitor.GetLocation(20));
            Assert.Null(visitor.GetLocation(-1));
        }

        [Fact]
        public void TextMarksCoverTheSpanAcrossATag()
        {
            var editor = CreateEditor(out var editControl);
            editor.AddTextMark(7, 13, System.Drawing.Color.Red);
            var mark = editControl.TextMarks.Single();
            // The visitor puts offset 13 at " the cat."@3, yet this mark ends at @4, the same end
            // as passing the location for 14 below.
            Assert.Equal("saw the@4", At(mark.Range.Start));
            Assert.Equal(" the cat.@4", At(mark.Range.End));
            Assert.Equal(System.Drawing.Color.Red, ((TextMark)mark).Painter.Color);

            editor.ClearTextMark();
            Assert.Empty(editControl.TextMarks);

            editor.AddTextMark(editor.SegmentTxt.GetLocation(7), editor.SegmentTxt.GetLocation(14), System.Drawing.Color.Red);
            Assert.Equal(" the cat.@4", At(editControl.TextMarks.Single().Range.End));

            // a message's locations lie in the host's segment; the editor holds a copy with the same text twice
            var segment = new Segment();
            segment.Add(new Text("it it "));
            segment.Add(new PlaceholderTag("<br/>"));
            segment.Add(new Text("it it "));
            editor.ReplaceDocumentSegment(segment);
            var visitor = new SegmentVisitor(segment);
            editor.AddTextMark(visitor.GetLocation(6), visitor.GetLocation(11), System.Drawing.Color.Red);
            // The mark must start in the editor's own copy of the third item, the second "it it ".
            // It must not start in the host's node or in the first run with equal text.
            Assert.Same(editor.GetDocumentSegment()[2], ((IMarkupDataNode)editControl.TextMarks.Single().Range.Start.Node).Item);
        }

        [Fact]
        public void TheEditorKeepsItsOwnCopyOfTheSegment()
        {
            var editor = new BasicSegmentEditControlWithHighlighting();
            var segment = CreateSegment();
            editor.ReplaceDocumentSegment(segment);
            ((IText)segment[0]).Properties.Text = "She ";
            Assert.Equal("He saw the the cat.", new SegmentVisitor(editor.GetDocumentSegment()).Text.ToString());
        }

        [Fact]
        public void TypingChangesTheSegmentUnlessReadOnly()
        {
            var editor = CreateEditor(out var editControl);
            int changes = 0;
            editor.SegmentContentChanged += (s, e) => changes++;
            // OnKeyPress is protected on Control, so reflection feeds a typed character to the
            // edit control without showing a window.
            var onKeyPress = typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance);

            onKeyPress.Invoke(editControl, new object[] { new KeyPressEventArgs('!') });
            Assert.Equal(1, changes);
            Assert.Equal("He saw the the cat.!", editor.SegmentTxt.Text.ToString());

            editor.IsReadOnly = true;
            // A backspace would otherwise remove the "!". The unchanged count and text show that
            // the key was dropped.
            onKeyPress.Invoke(editControl, new object[] { new KeyPressEventArgs('\b') });
            Assert.Equal(1, changes);
            Assert.Equal("He saw the the cat.!", editor.SegmentTxt.Text.ToString());
        }

        [Fact]
        public void MoveSelectionSelectsTheSpan()
        {
            var editor = CreateEditor(out var editControl);
            editor.MoveSelection(editor.SegmentTxt.GetLocation(1), editor.SegmentTxt.GetLocation(5));
            // The selection runs from inside "He " to two characters into "saw the", so it crosses
            // the tag's start.
            Assert.Equal("He @1", At(editControl.Selection.Range.Start));
            Assert.Equal("saw the@2", At(editControl.Selection.Range.End));
        }
    }
}
