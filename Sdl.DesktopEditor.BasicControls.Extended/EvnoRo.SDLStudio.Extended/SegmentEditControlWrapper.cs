using Sdl.DesktopEditor.BasicControls;
using Sdl.DesktopEditor.EditorApi.Implementation;

namespace EvnoRo.SDLStudio.Extended
{
    /// <summary>
    /// The host's segment editor control, made with the given display and font settings
    /// </summary>
    public class SegmentEditControlWrapper : SegmentEditControl
    {
        public SegmentEditControlWrapper(EditControlDisplaySettings displaySettings, EditControlFontSizeSettings fontSettings)
            : base(displaySettings, fontSettings)
        {
        }
    }
}
