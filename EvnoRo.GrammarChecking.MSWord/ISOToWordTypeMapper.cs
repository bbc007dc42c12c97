using System.Collections.Generic;
using EvnoRo.GrammarChecking.Api;

namespace EvnoRo.GrammarChecking.MSWord
{
    /// <summary>
    /// Maps an ISO language code to Word's language id, which is the Windows LCID
    /// </summary>
    public static class ISOToWordTypeMapper
    {
        public static readonly Dictionary<string, int> LanguageMappings = new Dictionary<string, int>
        {
            { "ar-SA", 1025 }, { "bg-BG", 1026 }, { "ca-ES", 1027 }, { "zh-TW", 1028 }, { "cs-CZ", 1029 },
            { "da-DK", 1030 }, { "de-DE", 1031 }, { "el-GR", 1032 }, { "en-US", 1033 }, { "fi-FI", 1035 },
            { "fr-FR", 1036 }, { "he-IL", 1037 }, { "hu-HU", 1038 }, { "it-IT", 1040 }, { "ja-JP", 1041 },
            { "ko-KR", 1042 }, { "nl-NL", 1043 }, { "nb-NO", 1044 }, { "pl-PL", 1045 }, { "pt-BR", 1046 },
            { "ro-RO", 1048 }, { "ru-RU", 1049 }, { "hr-HR", 1050 }, { "sk-SK", 1051 }, { "sv-SE", 1053 },
            { "tr-TR", 1055 }, { "uk-UA", 1058 }, { "sl-SI", 1060 }, { "et-EE", 1061 }, { "lv-LV", 1062 },
            { "lt-LT", 1063 }, { "zh-CN", 2052 }, { "de-CH", 2055 }, { "en-GB", 2057 }, { "es-MX", 2058 },
            { "fr-BE", 2060 }, { "nl-BE", 2067 }, { "pt-PT", 2070 }, { "sr-Latn-CS", 2074 }, { "de-AT", 3079 },
            { "en-AU", 3081 }, { "es-ES", 3082 }, { "fr-CA", 3084 }, { "en-CA", 4105 }, { "fr-CH", 4108 }
        };

        public static int ConvertISOToWordLanguageID(string pISOCode)
        {
            int result;
            if (!LanguageMappings.TryGetValue(pISOCode, out result))
            {
                throw new SpellCheckerException(StringResources.MSWordFailedToFindISOCode);
            }
            return result;
        }
    }
}
