/*
 * Stand-in for the Sdl host's API, which can't be had here: the bilingual segment model (segment,
 * text, tag pair, placeholder tag and the other markup that the visitors name), locations inside a
 * segment, and the bilingual document that the host hands a verifier and a message control.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sdl.FileTypeSupport.Framework.NativeApi;

namespace Sdl.FileTypeSupport.Framework.BilingualApi
{
    public interface IAbstractMarkupData : ICloneable
    {
        IAbstractMarkupDataContainer Parent { get; set; }

        int IndexInParent { get; }

        void AcceptVisitor(IMarkupDataVisitor visitor);
    }

    /// <summary>
    /// Only counts, indexes and adds items here, while the Sdl container also inserts, removes and
    /// clears them.
    /// </summary>
    public interface IAbstractMarkupDataContainer : IEnumerable<IAbstractMarkupData>
    {
        int Count { get; }

        IAbstractMarkupData this[int index] { get; }

        void Add(IAbstractMarkupData item);
    }

    public interface IMarkupDataVisitor
    {
        void VisitCommentMarker(ICommentMarker commentMarker);
        void VisitLocationMarker(ILocationMarker location);
        void VisitLockedContent(ILockedContent lockedContent);
        void VisitOtherMarker(IOtherMarker marker);
        void VisitPlaceholderTag(IPlaceholderTag tag);
        void VisitRevisionMarker(IRevisionMarker revisionMarker);
        void VisitSegment(ISegment segment);
        void VisitTagPair(ITagPair tagPair);
        void VisitText(IText text);
    }

    /// <summary>
    /// Declares no members of its own here, while the Sdl segment also carries the properties of
    /// its segment pair.
    /// </summary>
    public interface ISegment : IAbstractMarkupData, IAbstractMarkupDataContainer
    {
    }

    public interface IText : IAbstractMarkupData
    {
        ITextProperties Properties { get; }
    }

    public interface ITagPair : IAbstractMarkupData, IAbstractMarkupDataContainer
    {
        ITagProperties StartTagProperties { get; }

        ITagProperties EndTagProperties { get; }
    }

    public interface IPlaceholderTag : IAbstractMarkupData
    {
        ITagProperties Properties { get; }
    }

    public interface ICommentMarker : IAbstractMarkupData, IAbstractMarkupDataContainer
    {
        ICommentProperties Comments { get; }
    }

    public interface ILocationMarker : IAbstractMarkupData
    {
        string MarkerId { get; }
    }

    public interface ILockedContent : IAbstractMarkupData
    {
        IAbstractMarkupDataContainer Content { get; }
    }

    public interface IOtherMarker : IAbstractMarkupData, IAbstractMarkupDataContainer
    {
    }

    public interface IRevisionMarker : IAbstractMarkupData, IAbstractMarkupDataContainer
    {
        IRevisionProperties Properties { get; }
    }

    public interface IDocumentItemFactory
    {
    }

    /// <summary>
    /// Creates nothing in this stub, unlike the Sdl item factory, which creates segments, text, tag
    /// pairs and placeholder tags.
    /// </summary>
    public class DocumentItemFactory : IDocumentItemFactory
    {
    }

    public abstract class MarkupData : IAbstractMarkupData
    {
        public IAbstractMarkupDataContainer Parent { get; set; }

        public int IndexInParent
        {
            get { return Parent == null ? -1 : Parent.TakeWhile(item => item != this).Count(); }
        }

        public abstract void AcceptVisitor(IMarkupDataVisitor visitor);

        public abstract object Clone();
    }

    public abstract class MarkupDataContainer : MarkupData, IAbstractMarkupDataContainer
    {
        private readonly List<IAbstractMarkupData> m_Items = new List<IAbstractMarkupData>();

        public int Count
        {
            get { return m_Items.Count; }
        }

        public IAbstractMarkupData this[int index]
        {
            get { return m_Items[index]; }
        }

        public void Add(IAbstractMarkupData item)
        {
            item.Parent = this;
            m_Items.Add(item);
        }

        protected T CloneItems<T>(T clone) where T : MarkupDataContainer
        {
            foreach (IAbstractMarkupData item in m_Items)
            {
                clone.Add((IAbstractMarkupData)item.Clone());
            }
            return clone;
        }

        public IEnumerator<IAbstractMarkupData> GetEnumerator()
        {
            return m_Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class Segment : MarkupDataContainer, ISegment
    {
        public override void AcceptVisitor(IMarkupDataVisitor visitor)
        {
            visitor.VisitSegment(this);
        }

        public override object Clone()
        {
            return CloneItems(new Segment());
        }
    }

    public class Text : MarkupData, IText
    {
        public Text(string text)
        {
            Properties = new TextProperties { Text = text };
        }

        public ITextProperties Properties { get; private set; }

        public override void AcceptVisitor(IMarkupDataVisitor visitor)
        {
            visitor.VisitText(this);
        }

        public override object Clone()
        {
            return new Text(Properties.Text);
        }
    }

    public class TagPair : MarkupDataContainer, ITagPair
    {
        public TagPair(string startTag, string endTag)
        {
            StartTagProperties = new TagProperties(startTag);
            EndTagProperties = new TagProperties(endTag);
        }

        public ITagProperties StartTagProperties { get; private set; }

        public ITagProperties EndTagProperties { get; private set; }

        public override void AcceptVisitor(IMarkupDataVisitor visitor)
        {
            visitor.VisitTagPair(this);
        }

        public override object Clone()
        {
            return CloneItems(new TagPair(StartTagProperties.TagContent, EndTagProperties.TagContent));
        }
    }

    public class PlaceholderTag : MarkupData, IPlaceholderTag
    {
        public PlaceholderTag(string tag)
        {
            Properties = new TagProperties(tag);
        }

        public ITagProperties Properties { get; private set; }

        public override void AcceptVisitor(IMarkupDataVisitor visitor)
        {
            visitor.VisitPlaceholderTag(this);
        }

        public override object Clone()
        {
            return new PlaceholderTag(Properties.TagContent);
        }
    }

    /// <summary>
    /// A place in the segment model: the item at Index in Parent, or the end of Parent past its last item
    /// </summary>
    public class LevelLocation
    {
        public LevelLocation(IAbstractMarkupDataContainer parent, int index)
        {
            Parent = parent;
            Index = index;
        }

        public IAbstractMarkupDataContainer Parent { get; private set; }

        public int Index { get; private set; }

        public IAbstractMarkupData ItemAtLocation
        {
            get { return Index < Parent.Count ? Parent[Index] : null; }
        }
    }

    public class Location
    {
        public List<LevelLocation> Levels { get; } = new List<LevelLocation>();

        public LevelLocation BottomLevel
        {
            get { return Levels.LastOrDefault(); }
        }

        public IAbstractMarkupData ItemAtLocation
        {
            get { return BottomLevel?.ItemAtLocation; }
        }
    }

    public class TextLocation
    {
        public TextLocation(Location location, int textOffset)
        {
            Location = location;
            TextOffset = textOffset;
        }

        public TextLocation(IText text, int textOffset) : this(new Location(), textOffset)
        {
            if (textOffset < 0 || textOffset > text.Properties.Text.Length)
            {
                throw new ArgumentOutOfRangeException("textOffset");
            }
            Location.Levels.Add(new LevelLocation(text.Parent, text.IndexInParent));
        }

        public Location Location { get; private set; }

        public int TextOffset { get; private set; }
    }

    public interface IBilingualDocument
    {
        List<ParagraphUnit> ParagraphUnits { get; }

        DocumentProperties DocumentProperties { get; }

        BilingualContent Target { get; }
    }

    /// <summary>
    /// A document as the host hands it on: its paragraph units of segment pairs and its target language
    /// </summary>
    public class BilingualDocument : IBilingualDocument
    {
        public BilingualDocument(string targetLanguage)
        {
            DocumentProperties = new DocumentProperties { TargetLanguage = new Language(targetLanguage) };
            Target = new BilingualContent(this);
        }

        public List<ParagraphUnit> ParagraphUnits { get; } = new List<ParagraphUnit>();

        public DocumentProperties DocumentProperties { get; private set; }

        public BilingualContent Target { get; private set; }
    }

    public class DocumentProperties
    {
        public Language TargetLanguage { get; set; }
    }

    public class Language
    {
        public Language(string isoAbbreviation)
        {
            IsoAbbreviation = isoAbbreviation;
        }

        public string IsoAbbreviation { get; private set; }
    }

    /// <summary>
    /// The target side of a document
    /// </summary>
    public class BilingualContent
    {
        public BilingualContent(IBilingualDocument parentDocument)
        {
            ParentDocument = parentDocument;
        }

        public IBilingualDocument ParentDocument { get; private set; }

        public SegmentReference GetSegment(ParagraphUnitId paragraphUnitId, SegmentId segmentId)
        {
            SegmentPair pair = ParentDocument.ParagraphUnits.First(p => p.Id.Id == paragraphUnitId.Id)
                .SegmentPairs.First(s => s.Properties.Id.Id == segmentId.Id);
            return new SegmentReference { Segment = pair.Target };
        }
    }

    public class SegmentReference
    {
        public ISegment Segment { get; set; }
    }

    public class ParagraphUnit
    {
        public ParagraphUnit(ParagraphUnitId id)
        {
            Id = id;
        }

        public ParagraphUnitId Id { get; private set; }

        public List<SegmentPair> SegmentPairs { get; } = new List<SegmentPair>();
    }

    public class SegmentPair
    {
        public SegmentPair(SegmentId id, ISegment target)
        {
            Properties = new SegmentPairProperties { Id = id };
            Target = target;
        }

        public SegmentPairProperties Properties { get; private set; }

        public ISegment Target { get; set; }
    }

    /// <summary>
    /// What the host knows of a segment pair: locked, its translation memory match, a context match
    /// </summary>
    public class SegmentPairProperties
    {
        public SegmentId Id { get; set; }

        public bool IsLocked { get; set; }

        public int MatchPercent { get; set; }

        public bool IsContextMatch { get; set; }
    }
}
