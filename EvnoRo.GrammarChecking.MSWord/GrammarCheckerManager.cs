using EvnoRo.GrammarChecking.Api;

namespace EvnoRo.GrammarChecking.MSWord
{
    /// <summary>
    /// Hands out grammar checkers by language over one shared MS Word
    /// </summary>
    public class GrammarCheckerManager
    {
        private MSWordGrammarCheckerWrapper m_Wrapper;

        /// <summary>
        /// The checker for the language, or null where Word has no grammar for it; throws
        /// SpellCheckerException where Word can't be started
        /// </summary>
        public IGrammarChecker GetChecker(string pISOCode)
        {
            lock (this)
            {
                if (m_Wrapper == null)
                {
                    m_Wrapper = new MSWordGrammarCheckerWrapper();
                }
            }
            return m_Wrapper.SupportedISOCodes.Contains(pISOCode) ? new MSWordGrammarChecker(m_Wrapper, pISOCode) : null;
        }
    }

    /// <summary>
    /// The grammar checker for one language
    /// </summary>
    public class MSWordGrammarChecker : IGrammarChecker
    {
        private readonly MSWordGrammarCheckerWrapper m_Wrapper;
        private readonly string m_ISOCode;

        public MSWordGrammarChecker(MSWordGrammarCheckerWrapper pWrapper, string pISOCode)
        {
            m_Wrapper = pWrapper;
            m_ISOCode = pISOCode;
        }

        public System.Collections.Generic.List<clsGrammarError> CheckSentence(string pSentence)
        {
            return m_Wrapper.CheckSentence(pSentence, m_ISOCode);
        }

        public string FixError(string pSentence, clsGrammarError pError, clsErrorDescription pHow)
        {
            return m_Wrapper.FixError(pSentence, pError, pHow, m_ISOCode);
        }

        public void ShowAboutError(string pSentence, clsGrammarError pError)
        {
            m_Wrapper.ShowAboutError(pSentence, pError, m_ISOCode);
        }

        public bool IsValidSentence(string pSentence)
        {
            return m_Wrapper.IsValidSentence(pSentence, m_ISOCode);
        }
    }
}
