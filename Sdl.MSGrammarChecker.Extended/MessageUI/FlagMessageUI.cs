/*
 * Holds one static flag, set while a grammar message panel is shown.
 */
namespace Sdl.MSGrammarChecker.Extended.MessageUI
{
    public static class FlagMessageUI
    {
        static FlagMessageUI()
        {
            FlagMessageUI.IsMessageUI = false;
        }

        public static bool IsMessageUI;
    }
}
