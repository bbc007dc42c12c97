/*
 * A WinForms control that shows one grammar-checker error: an editable copy of the target segment
 * with the error range marked in red, a list of error descriptions, and Fix and About buttons.
 * While the control is open, editor tag protection is switched off and a global message-UI flag is
 * set; both are restored when the parent form closes. Fix asks the checker for corrected plain
 * text, diffs it against the segment's plain text and writes each difference into the segment's
 * text ranges in order, then reloads the edited copy. Any edit, including a Fix, marks the segment
 * changed and disables further checker actions until ResetSegment reloads the saved original.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Sdl.Core.Settings;
using Sdl.DesktopEditor.BasicControls.Extended;
using Sdl.FileTypeSupport.Framework.BilingualApi;
using Sdl.FileTypeSupport.Framework.IntegrationApi;
using Sdl.FileTypeSupport.Framework.NativeApi;
using Sdl.MSGrammarChecker.Extended.MessageUI;
using Sdl.Verification.Api;
using EvnoRo.Controls.Extended;
using EvnoRo.GrammarChecking.Api;
using EvnoRo.SDLStudio.Extended;

namespace Sdl.MSGrammarChecker.Extended.MessageUI
{
    public partial class MSGrammarCheckerMessageSingl : UserControl, ISuggestionProvider, ISegmentChangedAware
    {
        /// <summary>
        /// Editor that displays the working copy of the segment; EditedSegment reads the result
        /// back from it.
        /// </summary>
        readonly BasicSegmentEditControlWithHighlighting _originalSegment = new BasicSegmentEditControlWithHighlighting();
        bool m_IsChange = false;

        clsGrammarError m_GrammarError;

        /// <summary>
        /// Private clone of the segment passed in; ResetSegment always reloads from this, never
        /// from the edited copy.
        /// </summary>
        ISegment m_originalSegment;

        SideBySideDocumentEditingViewWrapper m_SSDocEdit;
        bool m_EnableTagProtection;

        /// <summary>
        /// Active checker. It is set to null after any edit, which turns the Fix and About handlers
        /// into no-ops; m_CheckerDef keeps the checker for the target language so ResetSegment can
        /// restore it.
        /// </summary>
        IGrammarChecker m_Checker;
        readonly IGrammarChecker m_CheckerDef;

        MessageEventArgs m_ErrorInfo;

        public MSGrammarCheckerMessageSingl(MessageEventArgs messageEventArgs,
            ISegment originalSegment, string pISOCode)
        {
            // Tag protection is saved and disabled before the editor is created; OnHide undoes
            // both steps.
            FlagMessageUI.IsMessageUI = true;
            SaveEnableTagProtection();

            InitializeComponent();

            m_CheckerDef = MSGrammarCheckerMain.GrammarCheckerManager.GetChecker(pISOCode);
            m_ErrorInfo = messageEventArgs;
            m_originalSegment = originalSegment.Clone() as ISegment;

            panel_Original.Controls.Add(_originalSegment);
            _originalSegment.Dock = DockStyle.Fill;

            // Runs after the editor is docked, because it loads the segment and paints the error
            // mark into it.
            ResetSegment();
        }

        // Event that is fired when the content of the control has changed.
        public event EventHandler<EventArgs> SegmentChanged;
        public event EventHandler SuggestionChanged;

        public ISegment EditedSegment
        {
            get
            {
                return (_originalSegment.GetDocumentSegment());
            }
        }

        public bool HasSegmentChanged
        {
            get { return (m_IsChange); }
        }

        public ParagraphUnitId? TargetParagraphId
        {
            get { return m_ErrorInfo.FromLocation.ParagrahUnitId; }
        }

        public SegmentId? TargetSegmentId
        {
            get { return m_ErrorInfo.FromLocation.SegmentId; }
        }

        private void btnAbout_Click(object sender, EventArgs e)
        {
            if (m_Checker != null)
            {
                // The checker works on plain text, so the segment is flattened through
                // SegmentVisitor before the About request.
                var clonedSegment = _originalSegment.GetDocumentSegment().Clone() as ISegment;
                var vis = new SegmentVisitor(clonedSegment);
                var segmentText = vis.Text.ToString();
                m_Checker.ShowAboutError(segmentText, m_GrammarError);
            }
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            if (m_Checker != null)
            {
                var clonedSegment = _originalSegment.GetDocumentSegment().Clone() as ISegment;
                var vis = new SegmentVisitor(clonedSegment);
                var segmentText = vis.Text.ToString();
                var desc = (tb_ErrorDetails.SelectedItem.RowObject as clsErrorDescription);
                string fixedSegment = m_Checker.FixError(segmentText, m_GrammarError, desc);
                // Nothing is changed when the checker returns null or the same text.
                if (segmentText == fixedSegment)
                    return;
                if (fixedSegment == null)
                    return;

                // The diff runs on plain text, but the edits go into the clone's separate text
                // ranges. i is the current range and index is the offset within it. Example:
                // ranges "ab" and "cd" with an EQUAL run of 3 from index 0. Because 0+3 > 2, the
                // leftover is 1, i moves to 1, and index ends at 1, just after "c".
                var dmp = new DiffMatchPatch.diff_match_patch();
                var diffs = dmp.diff_main(segmentText, fixedSegment, false);

                int i = 0;
                var index = 0;
                var textRanges = vis.TextRanges;
                var mText = textRanges[0];
                string txt;

                foreach (var diff in  diffs)
                {
                    var oneLen = diff.text.Length;
                    switch (diff.operation)
                    {
                        case DiffMatchPatch.Operation.DELETE:
                            txt = mText.Properties.Text;
                            // A deletion longer than the rest of the current range truncates that
                            // range at index. It then empties or trims the following ranges until
                            // the remaining length is used up.
                            if (index + oneLen > mText.Properties.Text.Length)
                            {
                                // is split to another Text.
                                oneLen = oneLen - (txt.Length - index);
                                mText.Properties.Text = txt.Substring(0, index);
                                i++;
                                index = 0;
                                while (i < textRanges.Count)
                                {
                                    mText = textRanges[i];
                                    if (oneLen < (mText.Properties.Text.Length))
                                    {
                                        txt = mText.Properties.Text;
                                        mText.Properties.Text = txt.Substring(oneLen);
                                        break;
                                    }
                                    oneLen = oneLen - mText.Properties.Text.Length;
                                    mText.Properties.Text = "";
                                    if (oneLen == 0)
                                        break;
                                    i++;
                                }
                            }
                            else
                                mText.Properties.Text = txt.Substring(0, index) + txt.Substring(index + oneLen);

                            break;
                        case DiffMatchPatch.Operation.INSERT:
                            txt = mText.Properties.Text;
                            // Insertions always go into the current range at index, so text
                            // inserted at a range boundary joins the earlier range.
                            mText.Properties.Text = txt.Substring(0, index) + diff.text + txt.Substring(index);
                            index += oneLen;
                            break;
                        case DiffMatchPatch.Operation.EQUAL:
                            while (i < textRanges.Count)
                            {
                                mText = textRanges[i];
                                if (index + oneLen <= (mText.Properties.Text.Length))
                                {
                                    index += oneLen;
                                    break;
                                }
                                oneLen = oneLen + index;
                                index = 0;
                                oneLen = oneLen - mText.Properties.Text.Length;
                                i++;
                            }
                            break;
                    }
                }

                // Loads the edited clone. Marking it changed afterwards also clears m_Checker, so
                // only one Fix can be applied per reset.
                UpdateTargetSegment(clonedSegment);
                originalSegment_IsChange(this, null);
            }
        }

        /// <summary>
        /// This control never offers a suggestion; HasSuggestion always reports false.
        /// </summary>
        public Suggestion GetSuggestion()
        {
            return null;
        }

        public bool HasSuggestion()
        {
            return false;
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // The form is the one place to restore tag protection, because it outlives the
            // control.
            if (ParentForm != null)
                ParentForm.FormClosing += OnHide;

        }

        void OnHide(object sender, FormClosingEventArgs e)
        {
            RestoreEnableTagProtection();
            FlagMessageUI.IsMessageUI = false;
        }

        /// <summary>
        /// Hooked to the editor's content-change event by UpdateTargetSegment, and also called
        /// directly after a Fix. It hides Fix, disables the description list and removes the error
        /// mark, since the offsets no longer match the text.
        /// </summary>
        public void originalSegment_IsChange(object sender, EventArgs e)
        {
            m_Checker = null;
            btnApply.Visible = false;
            tb_ErrorDetails.Enabled = false;
            _originalSegment.ClearTextMark();
            _originalSegment.Update();
            SendBase_OnChange();
        }

        public void ResetSegment()
        {
            UpdateTargetSegment(m_originalSegment);
            m_Checker = m_CheckerDef;
            ShowError(m_ErrorInfo);
        }

        void RestoreEnableTagProtection()
        {
            // Restores at most once, because clearing m_SSDocEdit makes later calls do nothing.
            if (m_SSDocEdit != null)
            {
                m_SSDocEdit.EnableTagProtection = m_EnableTagProtection;
                m_SSDocEdit = null;
            }
        }

        void SaveEnableTagProtection()
        {
            // Reads the shared editor from TagProtect only the first time, so a second call cannot
            // overwrite the saved setting with false.
            if (m_SSDocEdit == null)
            {
                m_SSDocEdit = TagProtect.SsDocEdit;
                m_EnableTagProtection = m_SSDocEdit.EnableTagProtection;
                m_SSDocEdit.EnableTagProtection = false;
            }
        }

        void SendBase_OnChange()
        {
            m_IsChange = true;
            // Raised with null event args; subscribers must not read them.
            if (SegmentChanged != null)
                SegmentChanged(this, null);
        }

        void ShowError(MessageEventArgs a_Err)
        {
            m_GrammarError = null;
            tb_ErrorDetails.ClearObjects();
            _originalSegment.ClearTextMark();
            if (a_Err.FromLocation != null && a_Err.UptoLocation != null)
            {
                // The red mark spans from the start location to the end location of the message.
                _originalSegment.AddTextMark(a_Err.FromLocation.ParagraphLocation,
                    a_Err.UptoLocation.ParagraphLocation, Color.Red);
            }
            MSGrammarCheckerMessageData errDetail = a_Err.ExtendedData as MSGrammarCheckerMessageData;
            bool abilityApplyfix = false;
            if (errDetail != null)
            {
                m_GrammarError = errDetail.ErrorDetails;
                foreach (var desc in m_GrammarError.Description)
                {
                    tb_ErrorDetails.AddObject(desc);
                    // Fix is shown if at least one description can apply a fix. Whether it is
                    // enabled depends on the selected row, via SelectedIndexChanged.
                    if (desc.AbilityApplyfix == true)
                        abilityApplyfix = true;
                }
            }
            _originalSegment.Update();
            tb_ErrorDetails.SelectedIndex = 0;
            btnApply.Visible = abilityApplyfix;
            tb_ErrorDetails.Enabled = true;
            // About is shown only when grammar data is present and the error allows it.
            btnAbout.Visible = errDetail != null && errDetail.ErrorDetails.AbilityAboutErr;
        }

        private void tb_ErrorDetails_DoubleClick(object sender, EventArgs e)
        {
            // Tests Enabled rather than Visible, so a double-click on a row that cannot be fixed
            // does nothing.
            if (btnApply.Enabled)
                btnApply_Click(sender, null);
        }

        private void tb_ErrorDetails_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool enableFix = false;
            // Only SelEventArgs carries the selected item; any other args leave Fix disabled.
            var selEventArgs = e as SelEventArgs;
            if (selEventArgs != null)
            {
                clsErrorDescription desc = selEventArgs.SelectItem as clsErrorDescription;
                if (desc != null)
                    enableFix = desc.AbilityApplyfix;
            }
            btnApply.Enabled = enableFix;
        }

        void UpdateTargetSegment(ISegment targetSegment)
        {
            _originalSegment.IsReadOnly = false;
            // Unhooked during the replacement so that loading a segment is not counted as a user
            // edit; hooked again once m_IsChange is reset.
            _originalSegment.SegmentContentChanged -= originalSegment_IsChange;
            _originalSegment.ClearTextMark();
            // A clone is loaded so that edits in the editor never reach m_originalSegment.
            _originalSegment.ReplaceDocumentSegment(targetSegment.Clone() as ISegment);
            _originalSegment.Update();
            m_IsChange = false;
            _originalSegment.SegmentContentChanged += originalSegment_IsChange;
        }
    }


    /// <summary>
    /// Settable location with no behaviour of its own. SupportsMessage uses it as the default for
    /// init messages that arrive without a location, so every member keeps its default null or zero
    /// value.
    /// </summary>
    public class TmpIMessageLocation : IMessageLocation
    {
        public int CharactersIntoParagraph { get; set; }

        public int CharactersIntoSegment { get; set; }

        public FileId? FileId { get; set; }

        public string LocationDescription { get; set; }

        public ParagraphUnitId? ParagrahUnitId { get; set; }

        public SegmentId? SegmentId { get; set; }
        public TextLocation ParagraphLocation { get; set; }

        public ContentRestriction SourceOrTarget { get; set; }
    }
}
