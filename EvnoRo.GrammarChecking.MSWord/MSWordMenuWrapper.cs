using System.Reflection;
using log4net;

namespace EvnoRo.GrammarChecking.MSWord
{
    /// <summary>
    /// Reads Word's "Grammar" context menu for the current selection: its first controls are the
    /// error's descriptions and suggestions, the menu's own commands follow them
    /// </summary>
    public class MSWordMenuWrapper
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private const string GrammarMenuName = "Grammar";
        private const string IgnoreOnceCaption = "Ignore Once";
        private const string GrammarDialogCaption = "Grammar...";
        private const string AboutErrorCaption = "About This Sentence";

        private readonly MSWordDocumentWrapper m_Document;

        public MSWordMenuWrapper(MSWordDocumentWrapper pDocument)
        {
            m_Document = pDocument;
        }

        private OleObject GetControls()
        {
            return m_Document.GetMenu(GrammarMenuName).GetOleProperty("Controls");
        }

        private OleObject GetControl(int pIndex)
        {
            OleObject controls = GetControls();
            return pIndex <= controls.GetProperty<int>("Count") ? controls.OleCall("Item", pIndex) : null;
        }

        private OleObject FindControl(string pCaption)
        {
            OleObject controls = GetControls();
            int count = controls.GetProperty<int>("Count");
            for (int i = 1; i <= count; i++)
            {
                OleObject control = controls.OleCall("Item", i);
                if (control.GetProperty<string>("Caption") == pCaption)
                {
                    return control;
                }
            }
            return null;
        }

        public bool IsForGrammarError(int pIndex)
        {
            OleObject control = GetControl(pIndex);
            if (control == null)
            {
                return false;
            }
            string caption = control.GetProperty<string>("Caption");
            return caption != IgnoreOnceCaption && caption != GrammarDialogCaption && caption != AboutErrorCaption;
        }

        public string GetErrorDescription(int pIndex)
        {
            return GetControl(pIndex).GetProperty<string>("Caption");
        }

        public bool AbilityApplyfix(int pIndex)
        {
            return GetControl(pIndex).GetProperty<bool>("Enabled");
        }

        public bool AbilityAboutError()
        {
            OleObject control = FindControl(AboutErrorCaption);
            return control != null && control.GetProperty<bool>("Enabled");
        }

        public bool ApplyFix(string pDescription)
        {
            OleObject control = FindControl(pDescription);
            if (control == null || !control.GetProperty<bool>("Enabled"))
            {
                Log.Info($"ApplyFix() - no fix '{pDescription}'");
                return false;
            }
            control.Call("Execute");
            return true;
        }

        public void ShowAboutError()
        {
            if (AbilityAboutError())
            {
                FindControl(AboutErrorCaption).Call("Execute");
            }
        }
    }
}
