using Sdl.DesktopEditor.EditorApi;

namespace EvnoRo.SDLStudio.Extended
{
    /// <summary>
    /// The host's side-by-side editing view, for its tag protection
    /// </summary>
    public class SideBySideDocumentEditingViewWrapper
    {
        private readonly SideBySideDocumentEditingView m_View;

        public SideBySideDocumentEditingViewWrapper(SideBySideDocumentEditingView pView)
        {
            m_View = pView;
        }

        public bool EnableTagProtection
        {
            get { return m_View.EnableTagProtection; }
            set { m_View.EnableTagProtection = value; }
        }
    }
}
