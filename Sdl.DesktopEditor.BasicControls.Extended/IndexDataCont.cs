/*
 * A span that also carries the locked content it belongs to.
 */
using Sdl.FileTypeSupport.Framework.BilingualApi;

namespace Sdl.DesktopEditor.BasicControls.Extended
{
    public class IndexDataCont : IndexData
    {
        private ILockedContent mCont;
        public ILockedContent Cont
        {
            get
            {
                return mCont;
            }
        }

        public IndexDataCont(int indexStart, int length, ILockedContent pCont) : base(indexStart, length)
        {
            mCont = pCont;
        }

        /// <summary>
        /// The range is open at the start and closed at the end. With IndexStart 3 and Length 2,
        /// positions 4 and 5 are contained, but 3 and 6 are not.
        /// </summary>
        public bool IsContain(int pPos)
        {
            return IndexStart < pPos && !(IndexStart + Length < pPos);
        }
    }
}
