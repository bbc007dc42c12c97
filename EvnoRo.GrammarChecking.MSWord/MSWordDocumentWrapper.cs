/*
 * Keeps one hidden Word document, reached through late-bound OleObject calls, and uses it to
 * grammar-check short texts. Text is written into the document's content range, Word is made to
 * recheck it, and errors are found by selecting characters one at a time and asking
 * MSWordMenuWrapper whether a grammar-error entry is offered for that selection. The document is
 * created lazily on first use, and its DocID is kept so it can be found again and closed when Word
 * must be recovered after an RPC failure. When the application wrapper raises OnAppIsChangeEvent,
 * the old document is closed and forgotten, and later calls create a new one in the new Word
 * instance. The grammar methods call InitGrammarCheck themselves and restore check-as-you-type at
 * the end unless the caller passes false.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using log4net;
using System.Reflection;
using EvnoRo.GrammarChecking.Api;

namespace EvnoRo.GrammarChecking.MSWord
{
    public class MSWordDocumentWrapper
    {
        #region Declarations

        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private MSApplicationWrapper m_WordApplication;
        /// <summary>
        /// Reads grammar-error entries, suggestions and the About entry for whatever is currently
        /// selected in the document, so every query here is preceded by a Select call.
        /// </summary>
        private MSWordMenuWrapper m_Menu;

        #endregion
        #region Properties

        public MSApplicationWrapper Application
        {
            get
            {
                return m_WordApplication;
            }
        }

        private int         m_ID = 0;


        /// <summary>
        /// Both are late-bound wrappers. _wordApplication is replaced when Word changes, and
        /// _document stays null until AddDocument runs.
        /// </summary>
        private OleObject       _wordApplication     = null;
        private OleObject       _document            = null;

        /// <summary>
        /// End position of a freshly added document's Content before any text is written.
        /// GetContentRange subtracts it, so if a new document's Content ends at 1 and the text
        /// makes it end at 13, the range used is 0..12.
        /// </summary>
        private int                         m_LenEndEmptyTxtInContent = 0;
        #endregion
        #region Constructors/Destructors

        /// <summary>
        /// Only subscribes to application changes. No document is created until the first call that
        /// needs one.
        /// </summary>
        public MSWordDocumentWrapper(MSApplicationWrapper pWordApplication)
        {
            m_WordApplication = pWordApplication;
            m_Menu = new MSWordMenuWrapper(this);
            _wordApplication = pWordApplication.OLEObject;
            m_WordApplication.OnAppIsChangeEvent += new MSApplicationWrapper.OnAppIsChangeEventHandler(WordApplication_OnChange);
            Logger.Setup();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Adds a hidden document and passes Missing for the other optional arguments of
        /// Documents.Add. It marks the document as language-detected and spell-checked, turns off
        /// revision tracking and display, and freezes layout. It also records the empty document's
        /// content end, which every later content range depends on.
        /// </summary>
        private OleObject AddDocument()
        {
            System.Object template = System.Reflection.Missing.Value;
            System.Object newTemplate = System.Reflection.Missing.Value;
            System.Object documentType = System.Reflection.Missing.Value;
            System.Object visible = false;

            var documents = _wordApplication.GetOleProperty("Documents");

            var result = documents.OleCall("Add", template, newTemplate, documentType, visible);
            result.SetProperty("LanguageDetected", true);
            result.SetProperty("SpellingChecked", true);
            result.SetProperty("TrackRevisions", false);
            result.SetProperty("TrackMoves", false);
            result.SetProperty("TrackFormatting", false);
            result.SetProperty("ShowRevisions", false);
            result.Call("FreezeLayout");

            if (result != null)
            {
                // Read before any text is written, so the value is the length of the empty
                // document's content.
                m_LenEndEmptyTxtInContent = result.GetOleProperty("Content").GetProperty<int>("End");
            }


            return result;
        }

        /// <summary>
        /// Creates the document if none exists and then activates it. RPC-unavailable or
        /// disconnected failures lead to RecoverWordApplication, and a busy server becomes a
        /// SpellCheckerException for the caller. Other failures are logged only, so the method
        /// returns normally in whatever state it reached.
        /// </summary>
        private void CheckConnectionToWord()
        {
            try
            {
                if (_document == null)
                {
                    _document = AddDocument();
                    // The DocID is what CloseLostDoc later matches on to find this document among
                    // all open documents.
                    m_ID = _document.GetProperty<int>("DocID");
                    Log.Info($"CheckConnectionToWord() - documentId, {m_ID}");
                }
                _document?.Call("Activate");
            }
            catch (COMException exception)
            {
                Log.Error(exception.Message);
                if (exception.Message.Contains("The RPC server is unavailable"))
                {
                    Log.Error(exception.Message);
                    RecoverWordApplication();
                }
            }
            catch (Exception exception)
            {
                Log.Error(exception.Message);
                Console.WriteLine(exception.ToString());
                // OleObject.Call wraps failures in an ApplicationException with no inner
                // exception. A failed Add or Activate therefore reaches this handler and, unless
                // this message matches, takes the InnerException == null branch, which also
                // recovers.
                if (exception.Message.Contains("COM target does not implement IDispatch"))
                {
                    RecoverWordApplication();
                }
                else if (exception.InnerException == null)
                {
                    RecoverWordApplication();

                }
                else
                {
                    if (exception.InnerException.Message.Contains("RPC_E_SERVERCALL_RETRYLATER"))
                    {
                        // A busy Word is reported to the caller instead of triggering recovery.
                        throw new SpellCheckerException(StringResources.MSWordRPCBusyError);
                    }
                    if (exception.InnerException.Message.Contains("The RPC server is unavailable")
                        || exception.InnerException.Message.Contains("RPC_E_DISCONNECTED"))
                    {
                        RecoverWordApplication();
                    }
                }
            }
        }

        /// <summary>
        /// Closes without saving and forgets the reference. Does nothing when no document is held.
        /// </summary>
        public void CloseDocument()
        {
            if (_document != null)
            {
                var saveChanges = false;
                _document?.Call("Close", saveChanges);
                _document = null;
            }
        }

        /// <summary>
        /// Walks the Documents collection, indexed from 1, for the document whose DocID equals m_ID
        /// and closes it. This lets the document this wrapper created be closed even when _document
        /// no longer points to it. If no match is found, whatever _document holds is closed
        /// instead.
        /// </summary>
        private void CloseLostDoc()
        {
            OleObject doc = null;
            var documents = _wordApplication.GetOleProperty("Documents");
            var countDocuments = documents.GetProperty<int>("Count");

            for (int i = 1; i <= countDocuments; i++)
            {
                var result = new OleObject(documents.Call("Item", i));
                if (result.GetProperty<int>("DocID") != m_ID)
                {
                    continue;
                }
                doc = result;
                break;
            }

            if (doc != null)
            {
                _document = doc;
            }

            CloseDocument();
        }

        #endregion

        #region Public Methods

        public void ContentClear()
        {
            GetContentRange().Call("Delete");
        }

        /// <summary>
        /// True when Word reports at least one grammatical error within the content range.
        /// </summary>
        public bool ContentIsContainsGrammarError()
        {
            return GetContentRange().GetOleProperty("GrammaticalErrors").GetProperty<int>("Count") > 0;
        }

        /// <summary>
        /// Applies to the content range as it is now. VerifyISOCodeAndPrepareToCheck calls this
        /// again after writing new text.
        /// </summary>
        public void ContentSetLanguage(MSApplicationWrapper.WordLanguage pLanguage)
        {
            var docRange = GetContentRange();

            docRange.SetProperty("LanguageDetected", true);
            docRange.SetProperty("LanguageID", pLanguage.ID);

        }

        public void DisableHighlightingGrammarErrors()
        {
            GetDocument().SetProperty("ShowGrammaticalErrors", false);
        }

        public void DisableHighlightingSpellingErrors()
        {
            GetDocument().SetProperty("ShowSpellingErrors", false);
        }

        /// <summary>
        /// Closes the document, unsubscribes and drops the application. If CloseDocument throws,
        /// the later steps are skipped and the error is only logged.
        /// </summary>
        public void Dispose()
        {
            try
            {
                CloseDocument();
                m_WordApplication.OnAppIsChangeEvent -= WordApplication_OnChange;
                m_WordApplication = null;
            }
            catch (Exception e)
            {
                Log.Error(e.Message);
                Console.WriteLine(e.ToString());
            }
        }

        public void EnableHighlightingGrammarErrors()
        {
            GetDocument().SetProperty("ShowGrammaticalErrors", true);
        }
        
        /// <summary>
        /// Returns the first run of consecutive characters that the menu reports as a grammar
        /// error, with the menu's suggestions. Returns null when no character is flagged or the
        /// content is empty. Each test selects one character and queries the menu, so the cost
        /// grows with the number of characters up to the end of the error.
        /// </summary>
        public clsGrammarError FindHighlightingError(bool p_RestoreCheckGrammarAsYouType = true)
        {
            Application.InitGrammarCheck();

            clsGrammarError ge = null;

            EnableHighlightingGrammarErrors();

            var charactersInRange = GetContentRange().GetOleProperty("Characters");

            int characterCount = charactersInRange.GetProperty<int>("Count");
            Log.Info($"FindHighlightingError(), propertyCount number {characterCount}");
            OleObject character;
            OleObject firstCharacter = null;
            OleObject lastCharacter = null;
            // Item indices start at 1. When a match is found, i is still incremented and the loop
            // breaks on its next pass, so afterwards i points just past the first flagged
            // character.
            int i = 1;
            Log.Info("Informations from first while:");
            while (true)
            {
                Log.Info($"counter number {i}");
                Log.Info($"property Count  number {characterCount}");

                if (firstCharacter != null)
                {
                    Log.Info("oleObject1!= null");
                }
                else
                {
                    Log.Info("oleObject1==null");
                }
                if (i > characterCount || firstCharacter != null)
                {
                    Log.Info("If with break");
                    Log.Info($"counter number {i} - property Count  number {characterCount}");
                    break;
                }

                var item = new object[] { i };
                character = new OleObject(charactersInRange.Call("Item", item));

                character.Call("Select");
                // The first character whose selection offers a grammar-error entry at menu index 1
                // starts the error.
                if (m_Menu.IsForGrammarError(1))
                {

                    firstCharacter = character;
                    character.Call("Select");
                }
                ++i;
            }
            if (firstCharacter != null)
            {
                lastCharacter = firstCharacter;
                Log.Info("Informations from if with oleObject2");
                Log.Info($"counter number {i} - property Count  number {characterCount}");
                // Extends the error over the following characters while each still offers a
                // grammar-error entry. It stops at the first character that does not, or at the
                // end of content.
                while (i <= characterCount)
                {
                    Log.Info($"Counter number {i}");
                    var item = new object[] { i };
                    character = new OleObject(charactersInRange.Call("Item", item));

                    character.Call("Select");
                    if (m_Menu.IsForGrammarError(1))
                    {
                        lastCharacter = character;
                        ++i;
                    }
                    else
                    {
                        break;
                    }
                }

                int end = lastCharacter.GetProperty<int>("End");
                Log.Info($"End number {end}");
                Log.Info($"Text length :{lastCharacter.GetProperty<string>("Text").Trim().Length}" );
                // A trailing whitespace character is dropped from the end. If items 3 to 5 of "a
                // bb c" are flagged (b, b, space), lastCharacter's End is 5 and its trimmed text
                // is empty, so end becomes 4 and the error spans Start 2 to 4, the two b's.
                if (lastCharacter.GetProperty<string>("Text").Trim().Length== 0)
                {
                    --end;
                    Log.Info($"Text contained only spaces,  property1 number,{end} " );
                }
                ge = new clsGrammarError(firstCharacter.GetProperty<int>("Start"), end);
                Log.Info($"Grammar error description count {ge.Description.Count}");
                // Reselects the first character so the menu shows this error's entries.
                // Suggestions are read from menu index 1 upward until an index is no longer a
                // grammar-error entry.
                firstCharacter.Call("Select");
                for (int i1 = 1; m_Menu.IsForGrammarError(i1); ++i1)
                {
                    clsErrorDescription clsErrorDescription = new clsErrorDescription(m_Menu.GetErrorDescription(i1), m_Menu.AbilityApplyfix(i1));
                    Log.Info($"Error description {clsErrorDescription.Description}");
                    Log.Info($"Error ability to aply fix {clsErrorDescription.AbilityApplyfix}");
                    ge.AddDescription(clsErrorDescription);
                }

                // Selected again so the About check refers to the error's first character, as in
                // the loop above.
                firstCharacter.Call("Select");
                ge.AbilityAboutErr = m_Menu.AbilityAboutError();
            }

            // Callers that run several steps pass false and restore check-as-you-type themselves
            // once they are done.
            if (p_RestoreCheckGrammarAsYouType)
            {
                Application.RestoreCheckGrammarAsYouType();
            }

            if (ge == null)
            {
                Log.Info($"_clsGrammarError is null");
            }

            return ge;
        }

        /// <summary>
        /// Finds the first highlighted error, selects its first character and applies the menu fix
        /// whose text matches pHow.Description. Returns the error as located before the fix, or
        /// null when no error was found or the fix could not be applied. On success the content
        /// holds the corrected text.
        /// </summary>
        public clsGrammarError FindHighlightingErrorAndFix(clsErrorDescription pHow, bool p_RestoreCheckGrammarAsYouType = true)
        {

            Application.InitGrammarCheck();
            EnableHighlightingGrammarErrors();
            var _clsGrammarError = FindHighlightingError(false);

            if (_clsGrammarError != null)
            {
                Log.Info($"FindHighlightingErrorAndFix(), _clsGrammarError description count {_clsGrammarError.Description.Count}");
                // Range(Start, End) covers exactly the reported error. Its first character is
                // selected because menu entries are read from the current selection.
                var range = GetDocument().OleCall("Range", _clsGrammarError.Location.Start, _clsGrammarError.Location.End);
                var charactersInRange = range.GetOleProperty("Characters");


                var item = new object[] { 1 };
                var characterInRange = new OleObject(charactersInRange.Call("Item", item));
                characterInRange.Call("Select");

                if (!m_Menu.ApplyFix(pHow.Description))
                {
                    Log.Info($"FindHighlightingErrorAndFix() - cannot aply fix -> _clsGrammarError = null");
                    _clsGrammarError = null;
                }
            }

            if (p_RestoreCheckGrammarAsYouType)
            {
                Application.RestoreCheckGrammarAsYouType();
            }

            if (_clsGrammarError != null)
            {
                Log.Info($"_clsGrammarError != null");
            }
            else
            {
                Log.Info($"_clsGrammarError == null");
            }

            return _clsGrammarError;
        }

        /// <summary>
        /// Start and End come from the document's current Content. End is shortened by
        /// m_LenEndEmptyTxtInContent, so text written here and read back excludes the empty
        /// document's trailing part.
        /// </summary>
        public OleObject GetContentRange()
        {
            var content = GetDocument().GetOleProperty("Content");

            return GetDocument().OleCall("Range", content.GetProperty<int>("Start"),
                content.GetProperty<int>("End") - m_LenEndEmptyTxtInContent);
        }
        public string GetContentText()
        {
            return GetContentRange().GetProperty<string>("Text");
        }
        /// <summary>
        /// With pSetActive the connection is checked first, which may recover Word. Otherwise the
        /// document is only created when missing. Every call here uses the default, so connection
        /// checks go through IsDocumentAvailable instead.
        /// </summary>
        private OleObject GetDocument(bool pSetActive = false)
        {
            
                if (pSetActive)
                {
                    CheckConnectionToWord();
                }
                else if (_document == null)
                {
                    _document = AddDocument();
                    m_ID = _document.GetProperty<int>("DocID");
                }
            return _document;
        }

        public OleObject GetMenu(string pMenuName)
        {
            // CommandBars is read with the menu name as its index argument, giving that single
            // bar.
            return new OleObject(GetDocument().GetProperty("CommandBars", pMenuName));
        }

        /// <summary>
        /// Makes Word recheck the whole document and blocks until it reports GrammarChecked as
        /// true. While waiting it re-enables grammar checking and highlighting and sleeps 500 ms
        /// per pass. There is no upper limit on how long it waits.
        /// </summary>
        public void GrammarRecheckDocument( bool p_RestoreCheckGrammarAsYouType = true)
        {
            Application.InitGrammarCheck();
            EnableHighlightingGrammarErrors();

            GetDocument().SetProperty("GrammarChecked", false);
            GetDocument().SetProperty("GrammarChecked", true);
            // Leaving GrammarChecked false marks the document as unchecked, which the loop below
            // waits on Word to change.
            GetDocument().SetProperty("GrammarChecked", false);

            GetDocument().GetProperty("GrammaticalErrors");

            while (!GetDocument().GetProperty<bool>("GrammarChecked"))
            {
                Application.InitGrammarCheck();
                EnableHighlightingGrammarErrors();

                Thread.Sleep(500);
                GetDocument().GetProperty("GrammaticalErrors");
            }

            if (p_RestoreCheckGrammarAsYouType)
            {
                Application.RestoreCheckGrammarAsYouType();
            }
        }
        /// <summary>
        /// Excludes the error's range from proofing so the next recheck reports the next error
        /// instead of this one. internCheckSentence relies on this to step through all errors.
        /// </summary>
        public void IgnoreError(clsGrammarError pGrammarError)
        {
            SetNoProofing(pGrammarError.Location.Start, pGrammarError.Location.End);
        }

        /// <summary>
        /// Shows grammar errors only and clears NoProofing left on the content by earlier
        /// IgnoreError or SetNoProofing calls.
        /// </summary>
        public void InitDocumentForGrammarCheck()
        {

            EnableHighlightingGrammarErrors();
            DisableHighlightingSpellingErrors();
            ResetNoProofing();
        }

        public void IsDocumentAvailable()
        {
                CheckConnectionToWord();

        }

        /// <summary>
        /// Closes the document created by this wrapper, then asks the application wrapper to
        /// recover Word. CloseLostDoc is retried only while the failure's inner COMException
        /// carries the one error code tested below. Any other failure ends the retries, and
        /// recovery still goes ahead.
        /// </summary>
        private void RecoverWordApplication()
        {
            var retry = true;
            while (retry)
            {
                retry = false;
                try
                {
                    CloseLostDoc();
                }
                catch (Exception exception)
                {
                    Log.Error(exception.Message);
                    retry = (exception.InnerException as COMException)?.ErrorCode == unchecked((int)0x8001010A);
                }
            }

            m_WordApplication.RecoverWordApplication();
        }
        /// <summary>
        /// Turns proofing back on for the whole content range.
        /// </summary>
        public void ResetNoProofing()
        {
            SetNoProofingRange(GetContentRange(), false);
        }

        /// <summary>
        /// Sets the flag, writes the range's own text back into it, then sets the flag again. The
        /// text is therefore re-entered while the flag holds pVal.
        /// </summary>
        private void SetNoProofingRange(OleObject pRange, bool pVal = true)
        {
            pRange.SetProperty("NoProofing", pVal);
            pRange.SetProperty("Text", pRange.GetProperty<string>("Text"));
            pRange.SetProperty("NoProofing", pVal);
        }

        /// <summary>
        /// Covers pFrom to the end of the content range. With pFrom 4 and ten characters of text,
        /// this is 4..10.
        /// </summary>
        public void SetNoProofing(int pFrom, bool pVal = true)
        {
            SetNoProofing(pFrom, GetContentRange().GetProperty<int>("End"), pVal);
        }

        public void SetNoProofing(int pFrom, int pUpto, bool pVal = true)
        {
            SetNoProofingRange(GetDocument().OleCall("Range", pFrom, pUpto), pVal);
        }

        /// <summary>
        /// Replaces the content range's text and marks that range as spell-checked.
        /// </summary>
        public void SetTextForChecking(string pTxt)
        {
            OleObject _docRange = GetContentRange();

            _docRange.SetProperty("Text", pTxt);
            _docRange.SetProperty("SpellingChecked", true);
        }

        /// <summary>
        /// Finds the first highlighted error, selects its first character and opens the menu's
        /// About entry for it. When no error is found, only the check-as-you-type restore runs.
        /// </summary>
        public void ShowAboutError(bool p_RestoreCheckGrammarAsYouType = true)
        {
            Application.InitGrammarCheck();
            EnableHighlightingGrammarErrors();

            clsGrammarError _clsGrammarError = FindHighlightingError(false);

            if (_clsGrammarError != null)
            {
                var range = GetDocument().OleCall("Range", _clsGrammarError.Location.Start, _clsGrammarError.Location.End);
                var charactersInRange = range.GetOleProperty("Characters");

                var item = new object[] { 1 };
                var characterInRange = new OleObject(charactersInRange.Call("Item", item));
                characterInRange.Call("Select");


                m_Menu.ShowAboutError();
            }

            if (p_RestoreCheckGrammarAsYouType)
            {
                Application.RestoreCheckGrammarAsYouType();
            }
        }

        #endregion
        /// <summary>
        /// Runs when the application wrapper switches Word instances. The old document is closed if
        /// possible, the reference is dropped even when closing fails, and later calls create a
        /// document in the instance given by e.OleObj.
        /// </summary>
        private void WordApplication_OnChange(object sender, clsOleChangeEventArgs e)
        {
            try
            {
                CloseDocument();
            }
            catch (Exception exception)
            {
                Log.Error(exception.Message);
                Console.WriteLine(exception.ToString());
            }

            _document = null;

            _wordApplication = e.OleObj;
        }
    }
}
