/*
 * Stand-in for MS Word, which can't be had here: the "Word.Application" object and the members of
 * Word's object model that EvnoRo.GrammarChecking.MSWord calls by name through late binding. In place
 * of Word's grammar checker it has the small rule set in GrammarRule.cs.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Word
{
    [ComVisible(true)]
    [ProgId("Word.Application")]
    public class Application
    {
        private bool m_IsQuit;

        internal Range Selection;

        public Application()
        {
            Options = new Options();
            m_Documents = new Documents(this);
        }

        private readonly Documents m_Documents;

        public Documents Documents
        {
            get { CheckAlive(); return m_Documents; }
        }

        public Options Options { get; private set; }

        /// <summary>
        /// This stub returns a fixed list of three languages, one without a grammar dictionary;
        /// Word lists the languages that are installed.
        /// </summary>
        public Collection<Language> Languages
        {
            get
            {
                CheckAlive();
                return new Collection<Language>(new List<Language> { new Language(1033, true), new Language(2057, true), new Language(1049, false) });
            }
        }

        /// <summary>
        /// Fixed in this stub; Word gives the installed version.
        /// </summary>
        public string Version
        {
            get { return "16.0"; }
        }

        /// <summary>
        /// This stub ignores SaveChanges and only marks the object, so later calls throw
        /// COMException; Word itself exits.
        /// </summary>
        public void Quit(object SaveChanges = null)
        {
            m_IsQuit = true;
        }

        internal void CheckAlive()
        {
            if (m_IsQuit)
            {
                throw new COMException("The RPC server is unavailable.");
            }
        }

        internal bool HasGrammar(int pLanguageID)
        {
            return Languages.Items.Exists(l => l.ID == pLanguageID && l.ActiveGrammarDictionary != null);
        }
    }

    public class Options
    {
        public bool CheckGrammarAsYouType { get; set; } = true;
    }

    public class Language
    {
        public Language(int pID, bool pHasGrammar)
        {
            ID = pID;
            ActiveGrammarDictionary = pHasGrammar ? "Grammar " + pID : null;
        }

        public int ID { get; private set; }

        public object ActiveGrammarDictionary { get; private set; }
    }

    /// <summary>
    /// A collection of Word's object model: Count, and Item from 1
    /// </summary>
    public class Collection<T>
    {
        internal readonly List<T> Items;

        internal Collection(List<T> pItems)
        {
            Items = pItems;
        }

        public int Count
        {
            get { return Items.Count; }
        }

        public T Item(int Index)
        {
            return Items[Index - 1];
        }
    }

    public class Documents : Collection<Document>
    {
        private readonly Application m_Application;
        private int m_LastID;

        internal Documents(Application pApplication) : base(new List<Document>())
        {
            m_Application = pApplication;
        }

        public Document Add(object Template = null, object NewTemplate = null, object DocumentType = null, object Visible = null)
        {
            Document result = new Document(m_Application, this, ++m_LastID);
            Items.Add(result);
            return result;
        }
    }
}
