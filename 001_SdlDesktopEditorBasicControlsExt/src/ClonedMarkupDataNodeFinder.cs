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
            return baseFindingVisitor.Content == targetString;
        }
    }
}
