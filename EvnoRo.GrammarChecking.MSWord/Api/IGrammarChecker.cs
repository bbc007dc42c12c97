using System.Collections.Generic;

namespace EvnoRo.GrammarChecking.Api
{
    /// <summary>
    /// A grammar checker for one language
    /// </summary>
    public interface IGrammarChecker
    {
        List<clsGrammarError> CheckSentence(string pSentence);

        string FixError(string pSentence, clsGrammarError pError, clsErrorDescription pHow);

        void ShowAboutError(string pSentence, clsGrammarError pError);

        bool IsValidSentence(string pSentence);
    }
}
