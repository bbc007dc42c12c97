/*
 * Connects GrammarCheckerSettings to MSGrammarCheckerUI inside the settings dialog. GetControl
 * must run first, because it fetches the settings group from the data source, opens an edit on it
 * and creates the control. OnActivate and ResetToDefaults copy settings into the check boxes, and
 * Save copies the check boxes back. AfterSave then commits the open edit, or Cancel discards it.
 */
using Sdl.Core.Settings;
using Sdl.Verification.Api;
using System.Windows.Forms;

namespace Sdl.MSGrammarChecker.Extended
{
    /// <summary>
    /// The attribute registers the class as a global verifier settings page under this ID, name and
    /// description.
    /// </summary>
    [GlobalVerifierSettingsPage(
      Id = "MS Word Grammar Checker Settings Definition ID",
      Name = "Verification Settings",
      Description = "MS Word Grammar Checker",
      HelpTopic = "")]
    class MSGrammarCheckerUIPage : AbstractSettingsPage
    {
        public MSGrammarCheckerUIPage() : base()
        {
        }

        private MSGrammarCheckerUI _Control;

        private GrammarCheckerSettings _ControlSettings;

        public override void AfterSave()
        {
            this._ControlSettings.EndEdit();
        }

        public override void Cancel()
        {
            this._ControlSettings.CancelEdit();
        }

        public override void Dispose()
        {
            this._Control.Dispose();
        }

        public override object GetControl()
        {
            // The settings group is fetched again on every call and a new edit is begun each time,
            // while the control instance is created once and then reused.
            this._ControlSettings = ((ISettingsBundle)base.DataSource).GetSettingsGroup<GrammarCheckerSettings>();
            this._ControlSettings.BeginEdit();
            if (this._Control == null)
            {
                this._Control = new MSGrammarCheckerUI();
            }
            return this._Control;
        }

        public override void OnActivate()
        {
            this._Control.skipLockedSegmentsCheckBox = this._ControlSettings.skipLockedSegments;
            this._Control.skipHundredPercentMatchSegmentsCheckBox = this._ControlSettings.skipHundredPercentMatchSegments;
            this._Control.skipContextMatchSegmentsCheckBox = this._ControlSettings.skipContextMatchSegments;
            this._Control.ShowErrDesc = this._ControlSettings.ShowErrDesc;
            this._Control.ActivateDuringTranslation = this._ControlSettings.ActivateDuringTranslation;
        }

        public override void ResetToDefaults()
        {
            // After Reset the check boxes are refreshed from the settings, since the control holds
            // its own state and would otherwise keep showing the old values.
            this._ControlSettings.Reset();
            this._Control.skipLockedSegmentsCheckBox = this._ControlSettings.skipLockedSegments;
            this._Control.skipHundredPercentMatchSegmentsCheckBox = this._ControlSettings.skipHundredPercentMatchSegments;
            this._Control.skipContextMatchSegmentsCheckBox = this._ControlSettings.skipContextMatchSegments;
            this._Control.ShowErrDesc = this._ControlSettings.ShowErrDesc;
            this._Control.ActivateDuringTranslation = this._ControlSettings.ActivateDuringTranslation;
        }

        public override void Save()
        {
            // These assignments write into the open edit only; EndEdit in AfterSave commits them,
            // and CancelEdit in Cancel drops them.
            this._ControlSettings.skipLockedSegments = this._Control.skipLockedSegmentsCheckBox;
            this._ControlSettings.skipHundredPercentMatchSegments = this._Control.skipHundredPercentMatchSegmentsCheckBox;
            this._ControlSettings.skipContextMatchSegments = this._Control.skipContextMatchSegmentsCheckBox;
            this._ControlSettings.ShowErrDesc = this._Control.ShowErrDesc;
            this._ControlSettings.ActivateDuringTranslation = this._Control.ActivateDuringTranslation;
        }

        public override bool ValidateInput()
        {
            // Returns the WinForms validation result for the control's children.
            return this._Control.ValidateChildren();
        }
    }
}
