/*
 * Provides sentence-level grammar checking on top of a single hidden Word document. Each checking
 * call locks this instance, writes the sentence into the document in the requested language, and
 * lets Word recheck it. CheckSentence collects errors by repeatedly finding the first highlighted
 * error and excluding it from proofing. FixError and ShowAboutError first limit proofing to one
 * known error range and then act on it through the document wrapper, while IsValidSentence only
 * asks whether any error remains. Languages are accepted only when Word reports an installed
 * grammar dictionary; that list is built lazily, cleared when the Word application changes, and
 * every checking call ends by restoring check-as-you-type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using log4net;
using System.Reflection;
using EvnoRo.GrammarChecking.Api;

namespace EvnoRo.GrammarChecking.MSWord
{
    public class MSWordGrammarCheckerWrapper
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private     MSApplicationWrapper     m_Application;
        private     MSWordDocumentWrapper    m_Document;
        /// <summary>
        /// Maps Word language ID to language, limited to languages with an installed grammar
        /// dictionary. It is filled on first read and emptied by WordApplication_OnChange so it is
        /// rebuilt for a new Word instance.
        /// </summary>
        private readonly Dictionary<int, MSApplicationWrapper.WordLanguage> _listLanguagesAvailableToGrammarCheck = new Dictionary<int, MSApplicationWrapper.WordLanguage>();
        private Dictionary<int, MSApplicationWrapper.WordLanguage> ListOfLanguagesAvailableToGrammarCheck
        {
            get
            {
                if (_listLanguagesAvailableToGrammarCheck.Count == 0)
                {
                    lock (_listLanguagesAvailableToGrammarCheck)
                    {
                        // another thread may have filled it while this one waited
                        if (_listLanguagesAvailableToGrammarCheck.Count == 0)
                        {
                            foreach (MSApplicationWrapper.WordLanguage wordLanguage in m_Application.fullListWordLanguages)
                            {
                                if (wordLanguage.HasGrammarDictionaryInstalled)
                                {
                                    _listLanguagesAvailableToGrammarCheck.Add(wordLanguage.ID, wordLanguage);
                                }
                            }
                        }
                    }
                }
                return _listLanguagesAvailableToGrammarCheck;
            }
        }
        /// <summary>
        /// Language and ISO code last applied successfully. A different isoCode on the next call
        /// triggers ChangeLanguage.
        /// </summary>
        private   MSApplicationWrapper.WordLanguage _currentLanguage = null;
        private string _isoCode = "";
        /// <summary>
        /// ISO codes from ISOToWordTypeMapper whose Word language is grammar-capable. The list is
        /// built on first read and, unlike the language dictionary, is not cleared when Word
        /// changes.
        /// </summary>
        private readonly List<string> _supportedISOLanguages           = new List<string>();
        public List<string> SupportedISOCodes
        {
            get
            {
                if (_supportedISOLanguages.Count == 0)
                {
                    BuildSupportedISOCodeList();
                }
                return _supportedISOLanguages;
            }
        }
        /// <summary>
        /// Creates both wrappers and subscribes to application changes before starting Word. The
        /// document wrapper subscribes in its own constructor, so both are listening before
        /// StartWord runs.
        /// </summary>
        public MSWordGrammarCheckerWrapper()
        {
            m_Application = new MSApplicationWrapper();
            m_Document = new MSWordDocumentWrapper(m_Application);
            m_Application.OnAppIsChangeEvent += new MSApplicationWrapper.OnAppIsChangeEventHandler(WordApplication_OnChange);
            m_Application.StartWord();
            Logger.Setup();
        }

        /// <summary>
        /// Keeps only mapped ISO codes whose Word language ID is in the grammar-capable list. A
        /// code mapped to an ID without a dictionary is left out.
        /// </summary>
        private void BuildSupportedISOCodeList()
        {
            if (_supportedISOLanguages.Count == 0)
            {
                lock (_supportedISOLanguages)
                {
                    // another thread may have filled it while this one waited
                    if (_supportedISOLanguages.Count == 0)
                    {
                        foreach (KeyValuePair<string, int> pair in ISOToWordTypeMapper.LanguageMappings)
                        {
                            if (ListOfLanguagesAvailableToGrammarCheck.Keys.Contains(pair.Value))
                            {
                                _supportedISOLanguages.Add(pair.Key);
                            }
                        }
                    }
                }
            }
        }

	    /// <summary>
	    /// Throws SpellCheckerException when the code maps to no grammar-capable language. The
	    /// cached language and code are updated only after ContentSetLanguage succeeds, so a failed
	    /// code is attempted again on the next call.
	    /// </summary>
	    private void ChangeLanguage(string isoCode)
		{
			MSApplicationWrapper.WordLanguage findedLanguage = FindLanguage(isoCode);

            if (findedLanguage == null)
            {
                throw new SpellCheckerException(
                    string.Format(
                        StringResources.MSWordFailedToChangeLanguage, isoCode));
            }

		    m_Document.ContentSetLanguage(findedLanguage);
            _currentLanguage = findedLanguage;
            _isoCode = isoCode;
		}

        /// <summary>
        /// internCheckSentence either returns a list or throws, so this loop makes at most two
        /// attempts.
        /// </summary>
        public List<clsGrammarError> CheckSentence(string pSentence, string isoCode)
        {
            lock (this)
            {
                 List<clsGrammarError> result = null;
                 int attempt = 0;
                 while (result == null)
                 {
                     try
                     {
                         result = internCheckSentence(pSentence, isoCode);
                     }
                     catch (Exception exception)
                     {
                         Log.Error(exception.Message);
                         // one more attempt, which recovers a lost Word; a second failure goes to the caller
                         if (++attempt > 1)
                         {
                             throw;
                         }
                     }
                 }
                // An empty result is reported as null rather than as an empty list.
                return result.Count == 0 ?  null : result;
            }
        }

        /// <summary>
        /// Disposes the document before the application and drops both references.
        /// </summary>
        public void Dispose()
        {
            m_Document.Dispose();
            m_Document = null;
            m_Application.Dispose();
            m_Application= null;
        }

        /// <summary>
        /// Converts the ISO code to a Word language ID and returns the grammar-capable language
        /// with that ID, or null if there is none.
        /// </summary>
        private MSApplicationWrapper.WordLanguage FindLanguage(string isoCode)
        {
            int languageID = ISOToWordTypeMapper.ConvertISOToWordLanguageID(isoCode);
            
            return !ListOfLanguagesAvailableToGrammarCheck.Keys.Contains(languageID) ?  null : ListOfLanguagesAvailableToGrammarCheck[languageID];
        }

        /// <summary>
        /// Returns the sentence text after applying pHow to pError. Returns null when the fix
        /// cannot be applied, the error found does not equal pError, or any step throws; exceptions
        /// are logged, not rethrown.
        /// </summary>
        public string FixError(string pSentence, clsGrammarError pError, clsErrorDescription pHow, string isoCode)
        {
            string result;
            lock (this)
            {
                clsGrammarError _error = null;
                try
                {
                    HighlightingError(pSentence, pError, isoCode);
                    _error = m_Document.FindHighlightingErrorAndFix(pHow, false);
                }
                catch (Exception exception)
                {
                    Log.Error(exception.Message);
                }
                finally
                {
                    m_Application.RestoreCheckGrammarAsYouType();
                }

                result = _error != null && _error.Equals(pError) ? m_Document.GetContentText() : null;
            }

            return result;
        }
        /// <summary>
        /// Writes the sentence, then turns proofing off before and after the error so only the
        /// error range is checked. For a 20-character sentence with an error at 5..9, ranges 0..5
        /// and 9..20 are excluded before the recheck.
        /// </summary>
        private void HighlightingError(string pSentence, clsGrammarError pError, string isoCode)
        {
            m_Document.IsDocumentAvailable();
            m_Application.InitGrammarCheck();

            VerifyISOCodeAndPrepareToCheck(pSentence,  isoCode);

            m_Document.SetNoProofing(0, pError.Location.Start);
            m_Document.SetNoProofing(pError.Location.End);
            m_Document.GrammarRecheckDocument(false);
        }
        /// <summary>
        /// After each recheck, the first highlighted error is taken, added to the result if new,
        /// and excluded from proofing so the next recheck exposes the next one. The loop ends when
        /// Word reports no errors, when no highlighted error is found, or when an already collected
        /// error turns up again.
        /// </summary>
        private List<clsGrammarError> internCheckSentence(string pSentence, string isoCode)
        {
            List<clsGrammarError> result = new List<clsGrammarError>();
            try
            {
                m_Document.IsDocumentAvailable();
                m_Application.InitGrammarCheck();

                VerifyISOCodeAndPrepareToCheck(pSentence, isoCode);

                clsGrammarError _clsGrammarError = null;
                clsGrammarError _clsGrammarErrorprevious = null;
                do
                {
                    m_Document.GrammarRecheckDocument(false);
                    
                    if (m_Document.ContentIsContainsGrammarError())
                    {
                        _clsGrammarErrorprevious = _clsGrammarError;
                        _clsGrammarError = m_Document.FindHighlightingError(false);

                        if (_clsGrammarError == null)
                        {
                            Log.Info("internCheckSentence(),_clsGrammarError == null");
                            // In a do-while, continue jumps to the condition, which is false here,
                            // so a missing error ends the search.
                            continue;
                        }
                        
                        // The same location twice in a row means excluding it did not clear the
                        // error. The range is widened with DecrementStart and IncrementEnd before
                        // it is excluded again, and the repeated error is not added a second time.
                        if (_clsGrammarErrorprevious != null && _clsGrammarErrorprevious.Location.Equals(_clsGrammarError.Location))
                        {
                            _clsGrammarError.Location.DecrementStart();
                            _clsGrammarError.Location.IncrementEnd();
                        }
                        else if (!result.Contains(_clsGrammarError))
                        {
                            foreach (clsGrammarError error in result)
                            {
                                Log.Info($"internCheckSentence() error description: {error.Description[0].Description}");
                            }
                            result.Add(_clsGrammarError);
                        }
                        else
                        {
                            // An error already in the result, met again at a new location, ends
                            // the search.
                            break;
                        }
                        m_Document.IgnoreError(_clsGrammarError);
                    }
                    else
                    {
                        break;
                    }
                }
                while (_clsGrammarError != null);
                
            }
            catch (Exception exception)
            {
                // Rethrown so CheckSentence can make its second attempt.
                Log.Error(exception.Message);
                throw;
            }
            finally
            {
                m_Application.RestoreCheckGrammarAsYouType();
            }
            Log.Info($"internCheckSentence() clsGrammarErrors ={result.Count}");
            return result;
        }

        /// <summary>
        /// True only if no grammar error remains after a full recheck. Any exception makes it
        /// return false.
        /// </summary>
        public bool IsValidSentence(string pSentence, string isoCode)
        {
            bool result = false;
            lock (this)
            {
                try
                {
                    VerifyISOCodeAndPrepareToCheck(pSentence, isoCode);
                    m_Document.GrammarRecheckDocument(false);
                    result =  !m_Document.ContentIsContainsGrammarError();
                }
                catch (Exception exception)
                {
                    Log.Error(exception.Message);
                }
                finally
                {
                    m_Application.RestoreCheckGrammarAsYouType();
                }
            }

            return result;
        }

        /// <summary>
        /// Opens Word's About information for pError in pSentence. Failures are logged and not
        /// rethrown.
        /// </summary>
        public void ShowAboutError(string pSentence, clsGrammarError pError, string isoCode)
        {
            lock (this)
            {
                try
                {
                    HighlightingError(pSentence, pError, isoCode);
                    m_Document.ShowAboutError(false);
                }
                catch (Exception exception)
                {
                    Log.Error(exception.Message);
                }
                finally
                {
                    m_Application.RestoreCheckGrammarAsYouType();
                }
            }
        }

        /// <summary>
        /// Clears and resets the document, switches language only when isoCode differs from the
        /// last one applied, writes the sentence and clears NoProofing over the new text.
        /// ChangeLanguage can throw before the sentence is written. The language is applied again
        /// at the end so it covers the new content range.
        /// </summary>
        private void VerifyISOCodeAndPrepareToCheck(string pSentence, string isoCode)
        {
            m_Document.IsDocumentAvailable();
            m_Document.ContentClear();
            m_Document.InitDocumentForGrammarCheck();

            if (isoCode != _isoCode)
            {
                ChangeLanguage(isoCode);
            }
            
            m_Document.SetTextForChecking(pSentence);
            m_Document.ResetNoProofing();

            if (_currentLanguage != null)
            {
                m_Document.ContentSetLanguage(_currentLanguage);
            }
        }

        /// <summary>
        /// Application versions below 12 are rejected: Word is exited and SpellCheckerException is
        /// thrown from the handler, and the language cache is then left as it was. Otherwise the
        /// cache is emptied so languages are read again from the new instance.
        /// </summary>
        private void WordApplication_OnChange(object sender, clsOleChangeEventArgs e)
        {
            if (e.OleObj != null)
            {
                if (m_Application.Version < 12)
                {
                    m_Application.ExitWord();
                    throw new SpellCheckerException(StringResources.MSWordVersionError);
                }
            }
            _listLanguagesAvailableToGrammarCheck.Clear();
        }
        
    }
}
