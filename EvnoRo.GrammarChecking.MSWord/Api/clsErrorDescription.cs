namespace EvnoRo.GrammarChecking.Api
{
    /// <summary>
    /// One line of a grammar error's menu: its text and whether it can be applied as a fix
    /// </summary>
    public class clsErrorDescription
    {
        public string Description { get; private set; }

        public bool AbilityApplyfix { get; private set; }

        public clsErrorDescription(string pDescription, bool pAbilityApplyfix)
        {
            Description = pDescription;
            AbilityApplyfix = pAbilityApplyfix;
        }

        public override bool Equals(object obj)
        {
            clsErrorDescription other = obj as clsErrorDescription;
            return other != null && other.Description == Description && other.AbilityApplyfix == AbilityApplyfix;
        }

        public override int GetHashCode()
        {
            return (Description ?? "").GetHashCode() ^ AbilityApplyfix.GetHashCode();
        }
    }
}
