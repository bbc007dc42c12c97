/*
 * Produces a comparison key for one markup item, kept in Content from the last Visit call. A text
 * gives its text, a placeholder its tag content, a tag pair its start and end tag content joined,
 * a comment marker its comments XML, a location marker its id, and a revision marker its author,
 * date and type. Locked content, other markers and segments leave Content unchanged, so it stays
 * null on a new visitor. Children are not visited, so two tag pairs with equal tags get the same
 * key whatever they contain.
 */
using Sdl.FileTypeSupport.Framework.BilingualApi;

namespace Sdl.DesktopEditor.BasicControls.Extended
{
    class TextFindingVisitor : IMarkupDataVisitor
    {
        string _content;

        public string Content => _content;

        public TextFindingVisitor()
        {
        }

        public void VisitCommentMarker(ICommentMarker commentMarker)
        {
            _content = commentMarker.Comments.Xml;
        }

        public void VisitLocationMarker(ILocationMarker location)
        {
            _content = location.MarkerId.ToString();
        }

        public void VisitLockedContent(ILockedContent lockedContent)
        {
        }

        public void VisitOtherMarker(IOtherMarker marker)
        {
        }

        public void VisitPlaceholderTag(IPlaceholderTag tag)
        {
            _content = tag.Properties.TagContent;
        }

        public void VisitRevisionMarker(IRevisionMarker revisionMarker)
        {
            string author = revisionMarker.Properties.Author;
            System.DateTime? date = revisionMarker.Properties.Date;
            // A missing date adds an empty string, because ToString on a null Nullable returns "".
            _content = author + date.ToString() + revisionMarker.Properties.RevisionType;
        }

        public void VisitSegment(ISegment segment)
        {
        }

        public void VisitTagPair(ITagPair tagPair)
        {
            _content = tagPair.StartTagProperties.TagContent + tagPair.EndTagProperties.TagContent;
        }

        public void VisitText(IText text)
        {
            _content = text.Properties.Text;
        }
    }
}
