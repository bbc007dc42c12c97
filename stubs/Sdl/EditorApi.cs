/*
 * Stand-in for the Sdl host's editor API, which can't be had here: the editor document with its node
 * tree over a segment, positions and ranges in it, text marks, the editor's settings, and the host's
 * editing view with its tag protection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Sdl.FileTypeSupport.Framework.BilingualApi;

namespace Sdl.DesktopEditor.EditorApi
{
    public interface INode
    {
    }

    public interface IAbstractContentNode : INode
    {
    }

    public interface IAbstractContainerNode : INode
    {
        IAbstractContentNode StartNode { get; }

        IAbstractContentNode EndNode { get; }

        List<INode> Children { get; }

        INode Find(Predicate<INode> match, bool deep);
    }

    public interface ITextNode : IAbstractContentNode
    {
        string Text { get; set; }
    }

    public interface IMarkupDataNode : INode
    {
        IAbstractMarkupData Item { get; }
    }

    public interface ITextMark
    {
        ContentRange Range { get; }
    }

    public enum TextMarkLayer
    {
        Background,
        Foreground
    }

    public class FrameworkDocumentContentChangedEventArgs : EventArgs
    {
    }

    public class Position
    {
        public Position(IAbstractContentNode node, int offset = 0)
        {
            Node = node;
            Offset = offset;
        }

        public IAbstractContentNode Node { get; private set; }

        public int Offset { get; private set; }
    }

    public class ContentRange
    {
        public ContentRange(Position start, Position end)
        {
            Start = start;
            End = end;
        }

        public Position Start { get; private set; }

        public Position End { get; private set; }
    }

    public class SquigglyLinePainter
    {
        public Color Color { get; set; }
    }

    public class TextMark : ITextMark
    {
        public TextMark(ContentRange range, SquigglyLinePainter painter)
        {
            Range = range;
            Painter = painter;
        }

        public ContentRange Range { get; private set; }

        public SquigglyLinePainter Painter { get; private set; }
    }

    /// <summary>
    /// A tag's start, its end, or a placeholder: shown as its tag text
    /// </summary>
    public class TagNode : IAbstractContentNode, IMarkupDataNode
    {
        public TagNode(string tagText, IAbstractMarkupData item = null)
        {
            TagText = tagText;
            Item = item;
        }

        public string TagText { get; private set; }

        public IAbstractMarkupData Item { get; private set; }
    }

    public class TextNode : ITextNode, IMarkupDataNode
    {
        public TextNode(IText item)
        {
            Item = item;
        }

        public IAbstractMarkupData Item { get; private set; }

        public string Text
        {
            get { return ((IText)Item).Properties.Text; }
            set { ((IText)Item).Properties.Text = value; }
        }
    }

    /// <summary>
    /// The node of a segment or a tag pair: its start, its children, its end
    /// </summary>
    public class ContainerNode : IAbstractContainerNode, IMarkupDataNode
    {
        public ContainerNode(IAbstractMarkupDataContainer container, string startTag, string endTag)
        {
            Item = container as IAbstractMarkupData;
            StartNode = new TagNode(startTag);
            EndNode = new TagNode(endTag);
            foreach (IAbstractMarkupData child in container)
            {
                if (child is IText text)
                {
                    Children.Add(new TextNode(text));
                }
                else if (child is ITagPair tagPair)
                {
                    Children.Add(new ContainerNode(tagPair, tagPair.StartTagProperties.TagContent, tagPair.EndTagProperties.TagContent));
                }
                else if (child is IPlaceholderTag placeholder)
                {
                    Children.Add(new TagNode(placeholder.Properties.TagContent, placeholder));
                }
            }
        }

        public IAbstractMarkupData Item { get; private set; }

        public IAbstractContentNode StartNode { get; private set; }

        public IAbstractContentNode EndNode { get; private set; }

        public List<INode> Children { get; } = new List<INode>();

        public INode Find(Predicate<INode> match, bool deep)
        {
            foreach (INode child in Children)
            {
                if (match(child))
                {
                    return child;
                }
                INode found = deep && child is IAbstractContainerNode container ? container.Find(match, true) : null;
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// The content nodes in the order they are shown
        /// </summary>
        public IEnumerable<IAbstractContentNode> ContentNodes()
        {
            yield return StartNode;
            foreach (INode child in Children)
            {
                if (child is ContainerNode container)
                {
                    foreach (IAbstractContentNode node in container.ContentNodes())
                    {
                        yield return node;
                    }
                }
                else
                {
                    yield return (IAbstractContentNode)child;
                }
            }
            yield return EndNode;
        }
    }

    /// <summary>
    /// The editor's document: its content container and the node tree over it
    /// </summary>
    public class FrameworkDocument
    {
        public FrameworkDocument()
        {
            ReplaceContentContainer(new Segment());
        }

        public IDocumentItemFactory ItemFactory { get; } = new DocumentItemFactory();

        public IAbstractMarkupDataContainer Content { get; private set; }

        public ContainerNode RootContainer { get; private set; }

        public event EventHandler<FrameworkDocumentContentChangedEventArgs> ContentChanged;

        public void ReplaceContentContainer(IAbstractMarkupDataContainer content)
        {
            Content = content;
            RootContainer = new ContainerNode(content, "", "");
            OnContentChanged();
        }

        public void OnContentChanged()
        {
            ContentChanged?.Invoke(this, new FrameworkDocumentContentChangedEventArgs());
        }
    }

    /// <summary>
    /// The host's side-by-side editing view; the host keeps one, the current one
    /// </summary>
    public class SideBySideDocumentEditingView
    {
        public static SideBySideDocumentEditingView Current { get; } = new SideBySideDocumentEditingView();

        public bool EnableTagProtection { get; set; } = true;
    }
}

namespace Sdl.DesktopEditor.EditorApi.Implementation
{
    public class EditControlDisplaySettings
    {
        public Color TagColor { get; set; } = Color.Purple;
    }

    public class EditControlFontSizeSettings
    {
        public float FontSize { get; set; } = 10f;
    }
}
