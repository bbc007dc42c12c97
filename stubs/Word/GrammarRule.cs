/*
 * Stand-in for MS Word's grammar checker: two rules of English grammar that find errors in the text
 * that the stand-in Word holds, each with its description, its suggestion and its explanation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Word
{
    internal class GrammarRule
    {
        /// <summary>
        /// This stub has only these two regular-expression rules, run over the whole text, whereas
        /// Word's grammar checker covers far more of English grammar.
        /// </summary>
        private static readonly GrammarRule[] Rules =
        {
            new GrammarRule(@"\b(\w+)\s+\1\b", "Repeated Word", "Delete Repeated Word", m => m.Groups[1].Value,
                "Repeated Word: the same word stands twice in a row. Delete one of them."),
            new GrammarRule(@"\b([Aa])\s+([aeiouAEIOU]\w*)", "Use \"an\" before a vowel", "an", m => m.Groups[1].Value + "n " + m.Groups[2].Value,
                "Use \"an\" before a vowel: \"a\" becomes \"an\" before a word that starts with a vowel sound.")
        };

        private readonly Regex m_Pattern;
        private readonly string m_Description;
        private readonly string m_SuggestionCaption;
        private readonly Func<Match, string> m_Suggestion;
        private readonly string m_Explanation;

        private GrammarRule(string pPattern, string pDescription, string pSuggestionCaption, Func<Match, string> pSuggestion, string pExplanation)
        {
            m_Pattern = new Regex(pPattern, RegexOptions.IgnoreCase);
            m_Description = pDescription;
            m_SuggestionCaption = pSuggestionCaption;
            m_Suggestion = pSuggestion;
            m_Explanation = pExplanation;
        }

        internal static IEnumerable<GrammarError> FindErrors(Document pDocument, string pText)
        {
            return Rules.SelectMany(r => r.m_Pattern.Matches(pText).Cast<Match>().Select(m => new GrammarError(pDocument, r, m))).OrderBy(e => e.Start);
        }

        internal string Description
        {
            get { return m_Description; }
        }

        internal string SuggestionCaption
        {
            get { return m_SuggestionCaption; }
        }

        internal string Explanation
        {
            get { return m_Explanation; }
        }

        internal string Suggest(Match pMatch)
        {
            return m_Suggestion(pMatch);
        }
    }

    /// <summary>
    /// One grammar error that a rule found in a document's text
    /// </summary>
    public class GrammarError
    {
        private readonly Document m_Document;
        private readonly Match m_Match;

        internal readonly GrammarRule Rule;

        internal GrammarError(Document pDocument, GrammarRule pRule, Match pMatch)
        {
            m_Document = pDocument;
            Rule = pRule;
            m_Match = pMatch;
        }

        public int Start
        {
            get { return m_Match.Index; }
        }

        public int End
        {
            get { return m_Match.Index + m_Match.Length; }
        }

        internal void ApplySuggestion()
        {
            m_Document.Range(Start, End).Text = Rule.Suggest(m_Match);
        }
    }
}
