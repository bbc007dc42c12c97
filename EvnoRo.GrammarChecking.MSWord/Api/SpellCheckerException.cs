using System;

namespace EvnoRo.GrammarChecking.Api
{
    public class SpellCheckerException : Exception
    {
        public SpellCheckerException(string message) : base(message)
        {
        }
    }
}
