/*
 * Holds the five boolean options of the grammar checker as a settings group. Each property reads
 * or writes the setting stored under its string ID, and GetDefaultValue supplies the value used
 * when none has been stored. By default, locked segments are skipped while 100% and context
 * matches are still checked, and both error descriptions and checking during translation are on.
 */
using Sdl.Core.Settings;

namespace Sdl.MSGrammarChecker.Extended
{
    public class GrammarCheckerSettings : SettingsGroup
    {
        /// <summary>
        /// These IDs key both the stored values and the defaults below. Changing one string makes
        /// its property look up a different setting from the one stored before.
        /// </summary>
        const string skipLockedSegments_Setting = "skipLockedSegments";

        const string skipHundredPercentMatchSegments_Setting = "skipHundredPercentMatchSegments";

        const string skipContextMatchSegments_Setting = "skipContextMatchSegments";

        const string ShowErrDesc_Setting = "ShowErrDesc";

        const string ActivateDuringTranslation_Setting = "ActivateDuringTranslation";


        public bool ActivateDuringTranslation
        {
            get { return (bool)GetSetting<bool>(ActivateDuringTranslation_Setting); }
            set { GetSetting<bool>(ActivateDuringTranslation_Setting).Value = value; }
        }

        public bool ShowErrDesc
        {
            get { return (bool)this.GetSetting<bool>(ShowErrDesc_Setting); }
            set { this.GetSetting<bool>(ShowErrDesc_Setting).Value = value; }
        }
        public bool skipContextMatchSegments
        {
            get { return (bool)this.GetSetting<bool>(skipContextMatchSegments_Setting); }
            set { this.GetSetting<bool>(skipContextMatchSegments_Setting).Value = value; }
        }
        public bool skipHundredPercentMatchSegments
        {
            get { return (bool)this.GetSetting<bool>(skipHundredPercentMatchSegments_Setting); }
            set { this.GetSetting<bool>(skipHundredPercentMatchSegments_Setting).Value = value; }
        }
        public bool skipLockedSegments
        {
            get { return (bool)this.GetSetting<bool>(skipLockedSegments_Setting); }
            set { this.GetSetting<bool>(skipLockedSegments_Setting).Value = value; }
        }

        /// <summary>
        /// Returns the default for a setting ID; any ID not listed here falls through to the base
        /// class.
        /// </summary>
        protected override object GetDefaultValue(string settingId)
        {
            switch (settingId)
            {
                case skipLockedSegments_Setting: return true;

                case skipHundredPercentMatchSegments_Setting: return false;

                case skipContextMatchSegments_Setting: return false;

                case ShowErrDesc_Setting: return true;

                case ActivateDuringTranslation_Setting: return true;

                default: return base.GetDefaultValue(settingId);
            }
        }
    }
}
