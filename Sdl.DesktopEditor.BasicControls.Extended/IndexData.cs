/*
 * Records a span as a start index and a length, plus an overlap flag and a real start index that
 * callers set after construction.
 */
namespace Sdl.DesktopEditor.BasicControls.Extended
{
    public class IndexData
    {
        public int IndexStart { get; set; }

        public int Length { get; set; }

        public bool IsIndexOverlap { get; set; }

        public int RealStartIndex { get; set; }

        public IndexData(int indexStart, int length)
        {
            IndexStart = indexStart;
            Length = length;
        }
    }
}
