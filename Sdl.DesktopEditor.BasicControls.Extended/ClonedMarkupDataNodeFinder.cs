/*
 * Decides whether a node of the editor's document tree corresponds to a given markup item from
 * another tree. A node matches when it wraps a markup item whose TextFindingVisitor content equals
 * the given item's content and which has the same IndexInParent at every level up to the enclosing
 * segment. The public IsItem overloads can be passed as predicates to a tree search.
 */
using Sdl.FileTypeSupport.Framework.BilingualApi;
using Sdl.DesktopEditor.EditorApi;

namespace Sdl.DesktopEditor.BasicControls.Extended
{
    class ClonedMarkupDataNodeFinder
    {
        IAbstractMarkupData _item;

        public ClonedMarkupDataNodeFinder(IAbstractMarkupData item)
        {
            _item = item;
        }

        /// <summary>
        /// Nodes that are not IMarkupDataNode never match.
        /// </summary>
        public bool IsItem(IAbstractContentNode node)
        {
            return IsItem(node as IMarkupDataNode);
        }

        public bool IsItem(INode node)
        {
            return IsItem(node as IMarkupDataNode);
        }

        private bool IsItem(IMarkupDataNode node)
        {
            if (node == null)
                return false;

            TextFindingVisitor targetFindingVisitor = new TextFindingVisitor();
            node.Item.AcceptVisitor(targetFindingVisitor);
            string targetString = targetFindingVisitor.Content;

            TextFindingVisitor baseFindingVisitor = new TextFindingVisitor();
            _item.AcceptVisitor(baseFindingVisitor);
            // Content alone is not enough, because a segment may hold several equal texts or tags,
            // so the position must match too.
            return baseFindingVisitor.Content == targetString && IsSamePlace(node.Item, _item);
        }

        /// <summary>
        /// The same index at each level up to the segment: a segment may hold equal texts or tags
        /// </summary>
        private static bool IsSamePlace(IAbstractMarkupData pItem, IAbstractMarkupData pOther)
        {
            // Example: two items at index 2 inside tag pairs at index 0 of their segments compare
            // 2 with 2, move up, compare 0 with 0, and then reach segment parents, giving true.
            // Reaching a segment on only one side, a null, or an index mismatch gives false.
            while (pItem != null && pOther != null && pItem.IndexInParent == pOther.IndexInParent)
            {
                if (pItem.Parent is ISegment || pOther.Parent is ISegment)
                    return pItem.Parent is ISegment && pOther.Parent is ISegment;

                pItem = pItem.Parent as IAbstractMarkupData;
                pOther = pOther.Parent as IAbstractMarkupData;
            }
            return false;
        }
    }
}
