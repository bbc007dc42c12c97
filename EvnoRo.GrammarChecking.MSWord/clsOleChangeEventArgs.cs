using System;

namespace EvnoRo.GrammarChecking.MSWord
{
    /// <summary>
    /// Tells that Word's application object has changed; OleObj is the new one
    /// </summary>
    public class clsOleChangeEventArgs : EventArgs
    {
        public OleObject OleObj { get; private set; }

        public clsOleChangeEventArgs(OleObject pOleObj)
        {
            OleObj = pOleObj;
        }
    }
}
