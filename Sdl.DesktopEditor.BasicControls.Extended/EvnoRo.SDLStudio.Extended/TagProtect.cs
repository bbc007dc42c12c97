using Sdl.DesktopEditor.EditorApi;

namespace EvnoRo.SDLStudio.Extended
{
    public static class TagProtect
    {
        /// <summary>
        /// The host's current editing view
        /// </summary>
        public static SideBySideDocumentEditingViewWrapper SsDocEdit
        {
            get { return new SideBySideDocumentEditingViewWrapper(SideBySideDocumentEditingView.Current); }
        }
    }
}
