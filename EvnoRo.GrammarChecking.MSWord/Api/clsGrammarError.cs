using System.Collections.Generic;
using System.Linq;

namespace EvnoRo.GrammarChecking.Api
{
    /// <summary>
    /// Where a grammar error lies in the checked text: Start is the first character, End the one after the last
    /// </summary>
    public class clsErrorLocation
    {
        public int Start { get; private set; }

        public int End { get; private set; }

        public clsErrorLocation(int pStart, int pEnd)
        {
            Start = pStart;
            End = pEnd;
        }

        public void DecrementStart()
        {
            --Start;
        }

        public void IncrementEnd()
        {
            ++End;
        }

        public override bool Equals(object obj)
        {
            clsErrorLocation other = obj as clsErrorLocation;
            return other != null && other.Start == Start && other.End == End;
        }

        public override int GetHashCode()
        {
            return Start * 397 ^ End;
        }
    }

    /// <summary>
    /// One grammar error: its location in the text and the descriptions that Word gives for it
    /// </summary>
    public class clsGrammarError
    {
        private readonly List<clsErrorDescription> m_Description = new List<clsErrorDescription>();

        public clsErrorLocation Location { get; private set; }

        public List<clsErrorDescription> Description
        {
            get { return m_Description; }
        }

        public bool AbilityAboutErr { get; set; }

        public clsGrammarError(int pStart, int pEnd)
        {
            Location = new clsErrorLocation(pStart, pEnd);
        }

        public void AddDescription(clsErrorDescription pDescription)
        {
            m_Description.Add(pDescription);
        }

        public override bool Equals(object obj)
        {
            clsGrammarError other = obj as clsGrammarError;
            return other != null && other.Location.Equals(Location) && other.m_Description.SequenceEqual(m_Description);
        }

        public override int GetHashCode()
        {
            return Location.GetHashCode();
        }
    }
}
