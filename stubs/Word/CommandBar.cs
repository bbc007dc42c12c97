/*
 * Stand-in for MS Word's "Grammar" context menu: for a selection inside a grammar error, the
 * error's description, its suggestion, and the menu's own commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Word
{
    public class CommandBar
    {
        /// <summary>
        /// In this stub, any name but "Grammar" gives an empty bar; Word gives the named bar's own
        /// controls.
        /// </summary>
        internal CommandBar(Document pDocument, string pName)
        {
            List<CommandBarControl> controls = new List<CommandBarControl>();
            Range selection = pDocument.Application.Selection;
            GrammarError error = pName != "Grammar" || selection == null ? null
                : pDocument.FindErrors().FirstOrDefault(e => e.Start <= selection.Start && selection.Start < e.End);
            if (error != null)
            {
                controls.Add(new CommandBarControl(error.Rule.Description, null));
                controls.Add(new CommandBarControl(error.Rule.SuggestionCaption, error.ApplySuggestion));
                controls.Add(new CommandBarControl("Ignore Once", () => pDocument.Range(error.Start, error.End).NoProofing = true));
                controls.Add(new CommandBarControl("About This Sentence", () => Console.WriteLine(error.Rule.Explanation)));
            }
            Controls = new Collection<CommandBarControl>(controls);
        }

        public Collection<CommandBarControl> Controls { get; private set; }
    }

    public class CommandBarControl
    {
        private readonly Action m_Action;

        internal CommandBarControl(string pCaption, Action pAction)
        {
            Caption = pCaption;
            m_Action = pAction;
        }

        public string Caption { get; private set; }

        public bool Enabled
        {
            get { return m_Action != null; }
        }

        public void Execute()
        {
            m_Action?.Invoke();
        }
    }
}
