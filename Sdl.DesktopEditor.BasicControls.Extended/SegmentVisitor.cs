/*
 * Flattens a segment into plain text by walking its markup tree depth first. Each non-empty IText
 * is appended to Text and added to TextRanges in document order. The walk descends into tag pairs,
 * comment markers, other markers and the content of locked content, but placeholders, location
 * markers and revision markers contribute nothing. The walk runs once, in the constructor, so the
 * result reflects the segment at construction time. GetLocation maps an offset in that text back
 * to a TextLocation on the run containing it.
 */
using System;
using System.Text;
using System.Collections.Generic;

using Sdl.FileTypeSupport.Framework.BilingualApi;
using Sdl.FileTypeSupport.Framework.NativeApi;

namespace Sdl.DesktopEditor.BasicControls.Extended
{
    public class SegmentVisitor : IMarkupDataVisitor
    {
        #region Fields

        List<IText> mRanges;
        StringBuilder mText;

        #endregion

        #region Properties

        public StringBuilder Text
        {
            get { return mText; }
        }

        /// <summary>
        /// Callers get a read-only view, so the run list cannot be changed from outside.
        /// </summary>
        public IList<IText> TextRanges
        {
            get
            {
                return mRanges.AsReadOnly();
            }
        }

        #endregion

        #region Constructor

        public SegmentVisitor(ISegment pSegment)
        {
            mText = new StringBuilder();
            mRanges = new List<IText>();
            VisitChildren(pSegment);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Empty runs are skipped, so every stored run holds at least one character and each offset
        /// falls into exactly one run.
        /// </summary>
        void AddRange(IText pTxt)
        {
            string txtValue = pTxt.Properties.Text;
            if (txtValue != "")
            {
                mRanges.Add(pTxt);
                mText.Append(txtValue);
            }
        }

        /// <summary>
        /// Subtracts run lengths until the offset lands inside a run. With runs "ab" and "cde",
        /// offset 3 becomes 1 in "cde". Offset 5, the total length, ends at the end of "cde".
        /// Offsets beyond the total, or negative ones, give null.
        /// </summary>
        public TextLocation GetLocation(int pPos)
        {
            TextLocation anchor = null;

            if (pPos >= 0)
            {
                foreach (IText range in mRanges)
                {
                    if (pPos >= range.Properties.Text.Length)
                    {
                        pPos -= range.Properties.Text.Length;
                    }
                    else
                    {
                        try
                        {
                            anchor = new TextLocation(range, pPos);
                        }
                        catch (Exception)
                        {
                            // If the TextLocation constructor throws, a location is built from the
                            // run's parent and index instead, and it is returned at once.
                            Location newLocation = new Location();
                            newLocation.Levels.Add(new LevelLocation(range.Parent, range.IndexInParent));
                            anchor = new TextLocation(newLocation, pPos);
                            return anchor;
                        }

                        break;
                    }
                }

                // Only an offset exactly equal to the total length reaches here with 0. Larger
                // offsets leave a positive remainder and return null.
                if (pPos == 0 && anchor == null)
                {
                    if (mRanges.Count > 0)
                    {
                        IText range = mRanges[mRanges.Count - 1];
                        anchor = new TextLocation(range, range.Properties.Text.Length);
                    }
                }
            }

            return anchor;
        }

        /// <summary>
        /// Each child dispatches back to the matching Visit method, which is how the walk recurses.
        /// </summary>
        private void VisitChildren(IAbstractMarkupDataContainer container)
        {
            foreach (IAbstractMarkupData child in container)
            {
                child.AcceptVisitor(this);
            }
        }

        #endregion

        #region IMarkupDataVisitor Members

        public void VisitCommentMarker(ICommentMarker commentMarker)
        {
            VisitChildren(commentMarker);
        }

        public void VisitLocationMarker(ILocationMarker location)
        {
        }

        public void VisitLockedContent(ILockedContent lockedContent)
        {
            VisitChildren(lockedContent.Content);
        }

        public void VisitOtherMarker(IOtherMarker marker)
        {
            VisitChildren(marker);
        }

        public void VisitPlaceholderTag(IPlaceholderTag tag)
        {
        }

        public void VisitRevisionMarker(IRevisionMarker revisionMarker)
        {
        }

        public void VisitSegment(ISegment segment)
        {
            VisitChildren(segment);
        }

        public void VisitTagPair(ITagPair tagPair)
        {
            VisitChildren(tagPair);
        }

        public void VisitText(IText text)
        {
            AddRange(text);
        }

        #endregion

    }
}
