/*
 * Stand-in for MS Word's Document and Range: the document's text, always ending in Word's final
 * paragraph mark, with a NoProofing flag for each character and one language for the whole text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

namespace Word
{
    public class Document
    {
        internal readonly Application Application;
        private readonly Documents m_Documents;
        internal readonly StringBuilder Text = new StringBuilder("\r");
        internal readonly List<bool> NoProofing = new List<bool> { false };
        internal int LanguageID = 1033;

        internal Document(Application pApplication, Documents pDocuments, int pDocID)
        {
            Application = pApplication;
            m_Documents = pDocuments;
            DocID = pDocID;
        }

        public int DocID { get; private set; }

        public bool LanguageDetected { get; set; }
        public bool SpellingChecked { get; set; }
        /// <summary>
        /// These tracking flags only store a value in this stub; in Word, turning TrackRevisions on
        /// turns edits into tracked revisions.
        /// </summary>
        public bool TrackRevisions { get; set; }
        public bool TrackMoves { get; set; }
        public bool TrackFormatting { get; set; }
        public bool ShowRevisions { get; set; }
        public bool ShowGrammaticalErrors { get; set; }
        public bool ShowSpellingErrors { get; set; }

        /// <summary>
        /// The stand-in checks at once, whenever it is asked, so the document is always checked
        /// </summary>
        public bool GrammarChecked
        {
            get { return true; }
            set { }
        }

        public Collection<GrammarError> GrammaticalErrors
        {
            get { return Content.GrammaticalErrors; }
        }

        public Range Content
        {
            get { return Range(0, Text.Length); }
        }

        /// <summary>
        /// The context menu of that name for the current selection
        /// </summary>
        [IndexerName("CommandBars")]
        public CommandBar this[string Name]
        {
            get { return new CommandBar(this, Name); }
        }

        public void FreezeLayout()
        {
        }

        public void Activate()
        {
            Application.CheckAlive();
        }

        public void Close(object SaveChanges = null)
        {
            Application.CheckAlive();
            m_Documents.Items.Remove(this);
        }

        public Range Range(int Start, int End)
        {
            Application.CheckAlive();
            return new Range(this, Start, End);
        }

        /// <summary>
        /// The grammar errors in the text, where grammar is checked and no character of the error is NoProofing
        /// </summary>
        internal List<GrammarError> FindErrors()
        {
            if (!Application.Options.CheckGrammarAsYouType || !Application.HasGrammar(LanguageID))
            {
                return new List<GrammarError>();
            }
            return GrammarRule.FindErrors(this, Text.ToString()).Where(e => !NoProofing.Skip(e.Start).Take(e.End - e.Start).Contains(true)).ToList();
        }
    }

    public class Range
    {
        private readonly Document m_Document;

        internal Range(Document pDocument, int pStart, int pEnd)
        {
            m_Document = pDocument;
            Start = pStart;
            End = pEnd;
        }

        /// <summary>
        /// In this stub, Start and End stay fixed when text before the range changes; Word shifts a
        /// range's bounds with such edits.
        /// </summary>
        public int Start { get; private set; }

        public int End { get; private set; }

        public string Text
        {
            get { return m_Document.Text.ToString(Start, End - Start); }
            set
            {
                m_Document.Text.Remove(Start, End - Start).Insert(Start, value);
                m_Document.NoProofing.RemoveRange(Start, End - Start);
                m_Document.NoProofing.InsertRange(Start, Enumerable.Repeat(false, value.Length));
                End = Start + value.Length;
            }
        }

        public bool NoProofing
        {
            set
            {
                for (int i = Start; i < End; i++)
                {
                    m_Document.NoProofing[i] = value;
                }
            }
        }

        /// <summary>
        /// In this stub, this sets the one language of the whole document; Word sets the language
        /// of this range only.
        /// </summary>
        public int LanguageID
        {
            set { m_Document.LanguageID = value; }
        }

        public bool LanguageDetected { get; set; }
        public bool SpellingChecked { get; set; }

        public Collection<Range> Characters
        {
            get { return new Collection<Range>(Enumerable.Range(Start, End - Start).Select(i => new Range(m_Document, i, i + 1)).ToList()); }
        }

        public Collection<GrammarError> GrammaticalErrors
        {
            get { return new Collection<GrammarError>(m_Document.FindErrors().Where(e => e.Start >= Start && e.End <= End).ToList()); }
        }

        public void Select()
        {
            m_Document.Application.Selection = this;
        }

        public void Delete()
        {
            Text = "";
        }
    }
}
