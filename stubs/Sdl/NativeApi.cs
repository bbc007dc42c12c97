/*
 * Stand-in for the Sdl host's API (the translation editor that loads the plug-in), which can't be
 * had here: the ids and the properties of the segment model, with the members the plug-in calls.
 */
using System;

namespace Sdl.FileTypeSupport.Framework.NativeApi
{
    public struct ParagraphUnitId
    {
        public ParagraphUnitId(string id)
        {
            Id = id;
        }

        public string Id { get; private set; }

        public override string ToString()
        {
            return Id;
        }
    }

    public struct SegmentId
    {
        public SegmentId(string id)
        {
            Id = id;
        }

        public string Id { get; private set; }

        public override string ToString()
        {
            return Id;
        }
    }

    public struct FileId
    {
        public string Id { get; set; }
    }

    public enum ContentRestriction
    {
        NoRestriction,
        ReadOnly
    }

    public interface ITextProperties
    {
        string Text { get; set; }
    }

    public interface ITagProperties
    {
        string TagContent { get; }
    }

    public class TextProperties : ITextProperties
    {
        public string Text { get; set; }
    }

    public class TagProperties : ITagProperties
    {
        public TagProperties(string tagContent)
        {
            TagContent = tagContent;
        }

        public string TagContent { get; private set; }
    }

    public interface ICommentProperties
    {
        string Xml { get; }
    }

    public interface IRevisionProperties
    {
        string Author { get; }

        DateTime? Date { get; }

        string RevisionType { get; }
    }
}
