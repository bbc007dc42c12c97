/*
 * Loads a clone of the target segment into an embedded editor and asks the checker for errors in
 * its plain text. It then shows the errors one at a time, with the error span marked in red and
 * its descriptions listed below. selNumError is a 1-based index into m_Errors that ShowError, the
 * navigation buttons and the Apply button all share. Every reload or edit ends in
 * InitShowGrammarError, which rechecks the text and jumps back to the first error. Applying a fix
 * diffs the old text against the checker's corrected text and replays that diff range by range
 * onto the segment's text ranges. Tag protection in the editing view is off from construction
 * until the parent form closes or the control is disposed; whichever comes first restores the
 * saved setting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DiffMatchPatch;
using Sdl.DesktopEditor.BasicControls.Extended;
using Sdl.FileTypeSupport.Framework.BilingualApi;
using Sdl.FileTypeSupport.Framework.IntegrationApi;
using Sdl.FileTypeSupport.Framework.NativeApi;
using Sdl.Verification.Api;
using EvnoRo.Controls.Extended;
using EvnoRo.GrammarChecking.Api;
using EvnoRo.SDLStudio.Extended;

namespace Sdl.MSGrammarChecker.Extended.MessageUI
{
    /// <summary>
    /// Implements ISuggestionProvider but never offers a suggestion; changes reach the host through
    /// SegmentChanged, EditedSegment and HasSegmentChanged instead.
    /// </summary>
    public class MsGrammarCheckerMessageUi : UserControl, ISuggestionProvider, ISegmentChangedAware
    {
        /// <summary>
        /// Errors from the latest check, in the checker's order; selNumError indexes this list from
        /// 1, and null or empty means there is nothing to show.
        /// </summary>
        private List<clsGrammarError> m_Errors;
        /// <summary>
        /// The embedded editor in panel_Original; despite its name it holds the working, editable
        /// copy, while m_originalSegment keeps the untouched copy.
        /// </summary>
        readonly BasicSegmentEditControlWithHighlighting _originalSegment = new BasicSegmentEditControlWithHighlighting();
        /// <summary>
        /// Chosen by the language code given to the constructor; btnAbout returns early if it is
        /// null.
        /// </summary>
        private IGrammarChecker m_Checker;
        /// <summary>
        /// Order matters here: tag protection is saved and switched off first, the controls must
        /// exist before the editor is placed in panel_Original, and the segment must be loaded
        /// before InitShowGrammarError checks its text.
        /// </summary>
        public MsGrammarCheckerMessageUi(MessageEventArgs messageEventArgs, ISegment originalSegment, string pISOCode)
        {
            // save current value
            SaveEnableTagProtection();

            InitializeComponent();

            m_Checker = MSGrammarCheckerMain.GrammarCheckerManager.GetChecker(pISOCode);

            m_FromLocation = messageEventArgs.FromLocation;
            // A private clone, so ResetSegment can always return to the text as it was when the
            // message was opened, whatever is edited later.
            m_originalSegment = originalSegment.Clone() as ISegment;

            panel_Original.Controls.Add(_originalSegment);
            _originalSegment.Dock = DockStyle.Fill;

            UpdateTargetSegment(m_originalSegment);
            InitShowGrammarError();
        }

        private void btnAbout_Click(object sender, EventArgs e)
        {
            // Returns without action when there is no checker or when selNumError does not point
            // into m_Errors; otherwise the checker gets the editor's current plain text and the
            // shown error.
            if (m_Checker == null) return;
            if (m_Errors == null || selNumError < 1 || m_Errors.Count < selNumError) return;

            ISegment selected = (_originalSegment.GetDocumentSegment()).Clone() as ISegment;
            SegmentVisitor segmentVisitor = new SegmentVisitor(selected);

            string originalText = segmentVisitor.Text.ToString();
            m_Checker.ShowAboutError(originalText, m_Errors[selNumError - 1]);
        }

        /// <summary>
        /// Applies the fix chosen in the details list to the error at selNumError. Nothing happens
        /// if the checker returns null or unchanged text; otherwise the differences are written
        /// into the cloned segment's text ranges, and the clone is loaded back, rechecked and
        /// reported as changed.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            {
               
                var selected = (_originalSegment.GetDocumentSegment()).Clone() as ISegment;
                var segmentVisitor = new SegmentVisitor(selected);

                string originalText = segmentVisitor.Text.ToString();
                clsErrorDescription pFixSelect = tb_ErrorDetails.SelectedItem.RowObject as clsErrorDescription;
                string fixedText = m_Checker.FixError(originalText, m_Errors[selNumError - 1], pFixSelect);
                if (originalText != fixedText)
                {

                    if (fixedText != null)
                    {
                        // The false argument skips the diff-match-patch line-mode pre-pass, so the
                        // diff is computed character by character.
                        var dmp = new diff_match_patch();
                        var diffs = dmp.diff_main(originalText, fixedText, false);
                        // srcPos is the index of the current text range and destPos the offset
                        // inside it where the next run starts; both advance as runs are consumed,
                        // so the diffs must be replayed in their original order.
                        int srcPos = 0;
                        int destPos = 0;

                        var textRanges = segmentVisitor.TextRanges;
                        int countTextRanges = textRanges.Count;

                        // Replay starts in the first range, so the segment must have at least one
                        // text range.
                        var textRange = textRanges[0];
                        string rangeText;

                        foreach (var diff in diffs)
                        {
                            var numchar = diff.text.Length;
                            switch (diff.operation)
                            {
                                // DELETE removes numchar characters at destPos and leaves destPos
                                // where it is. Example: range "abc" after EQUAL "a" has destPos 1,
                                // and DELETE "b" gives "a" + "c" = "ac".
                                case Operation.DELETE:
                                    rangeText = textRange.Properties.Text;
                                    // When the deletion runs past the end of the current range,
                                    // the tail of this range is cut and the rest is taken from the
                                    // following ranges.
                                    if (destPos + numchar > textRange.Properties.Text.Length)
                                    {
                                        {
                                            // numchar now counts only what is left to delete
                                            // beyond this range.
                                            numchar -= rangeText.Length - destPos;
                                            textRange.Properties.Text = rangeText.Substring(0, destPos);
                                            srcPos++;
                                            destPos = 0;
                                            while (srcPos < textRanges.Count)
                                            {
                                                textRange = textRanges[srcPos];
                                                // A range no longer than what is left is emptied
                                                // whole and the loop moves on; a longer range loses
                                                // its first numchar characters.
                                                if (numchar >= textRange.Properties.Text.Length)
                                                {
                                                    numchar -= textRange.Properties.Text.Length;
                                                    textRange.Properties.Text = "";
                                                    if (numchar == 0)
                                                    {
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        srcPos++;
                                                    }
                                                }
                                                else
                                                {
                                                    rangeText = textRange.Properties.Text;
                                                    textRange.Properties.Text = rangeText.Substring(numchar);
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        textRange.Properties.Text = rangeText.Substring(0, destPos)
                                                                    + rangeText.Substring(destPos + numchar);
                                    }
                                    break;
                                // Splices the new text in at destPos and moves destPos past it, so
                                // the next run starts after the inserted characters. Example: "ac"
                                // with destPos 1 and INSERT "b" becomes "abc" with destPos 2.
                                case Operation.INSERT:
                                    rangeText = textRange.Properties.Text;
                                    textRange.Properties.Text = rangeText.Substring(0, destPos) + diff.text + rangeText.Substring(destPos);
                                    destPos += numchar;
                                    break;
                                // EQUAL only moves the position. While the run goes past the end
                                // of the current range, it subtracts what was left there and steps
                                // to the next range with destPos reset to 0; otherwise destPos moves
                                // by numchar. Example: "ac", destPos 1, EQUAL "c": 1 + 1 is not
                                // past 2, so destPos moves to the end of the range, where a
                                // following INSERT appends.
                                case Operation.EQUAL:
                                    while (srcPos < countTextRanges)
                                    {
                                        textRange = textRanges[srcPos];
                                        if (destPos + numchar > textRange.Properties.Text.Length)
                                        {
                                            numchar += destPos;
                                            destPos = 0;
                                            numchar -= textRange.Properties.Text.Length;
                                            srcPos++;
                                        }
                                        else
                                        {
                                            destPos += numchar;
                                            break;
                                        }
                                    }
                                    break;
                            }
                        }

                        // Loading resets m_IsChange, so SendBase_OnChange must come last for
                        // HasSegmentChanged to stay true.
                        UpdateTargetSegment(selected);
                        InitShowGrammarError();
                        SendBase_OnChange();
                    }
                }
            }
        }

        /// <summary>
        /// ShowError handles going past the end; btnNext is disabled on the last error and btnPrev
        /// on the first, which keeps the index from 1 to m_Errors.Count.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            selNumError++;
            ShowError(selNumError);
        }

        private void btnPrev_Click(object sender, EventArgs e)
        {
            selNumError--;
            ShowError(selNumError);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Restores the editing view's tag protection if the form-closing handler has not
            // already done so.
            if (disposing)
            {
                // undo save current value
                RestoreEnableTagProtection();
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        public Suggestion GetSuggestion()
        {
            return null;
        }

        public bool HasSuggestion()
        {
            return false;
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            panel_Original = new Panel();
            label1 = new Label();
            label2 = new Label();
            btnPrev = new Button();
            btnNext = new Button();
            lblCountError = new Label();
            btnApply = new Button();
            tb_ErrorDetails = new StListViewOneCol();
            Description = new BrightIdeasSoftware.OLVColumn();
            btnAbout = new Button();
            ((System.ComponentModel.ISupportInitialize)(tb_ErrorDetails)).BeginInit();
            SuspendLayout();
            // 
            // panel_Original
            // 
            panel_Original.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            panel_Original.Location = new Point(4, 20);
            panel_Original.Name = "panel_Original";
            panel_Original.Size = new Size(383, 87);
            panel_Original.TabIndex = 0;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(4, 4);
            label1.Name = "label1";
            label1.Size = new Size(91, 13);
            label1.TabIndex = 1;
            label1.Text = "Target segment:";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(4, 141);
            label2.Name = "label2";
            label2.Size = new Size(68, 13);
            label2.TabIndex = 5;
            label2.Text = "Error details:";
            // 
            // btnPrev
            // 
            btnPrev.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnPrev.Location = new Point(306, 117);
            btnPrev.Name = "btnPrev";
            btnPrev.Size = new Size(31, 24);
            btnPrev.TabIndex = 6;
            btnPrev.Text = "<";
            btnPrev.UseVisualStyleBackColor = true;
            btnPrev.Click += btnPrev_Click;
            // 
            // btnNext
            // 
            btnNext.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnNext.Location = new Point(343, 117);
            btnNext.Name = "btnNext";
            btnNext.Size = new Size(31, 24);
            btnNext.TabIndex = 7;
            btnNext.Text = ">";
            btnNext.UseVisualStyleBackColor = true;
            btnNext.Click += btnNext_Click;
            // 
            // lblCountError
            // 
            lblCountError.Location = new Point(9, 113);
            lblCountError.Name = "lblCountError";
            lblCountError.Size = new Size(65, 27);
            lblCountError.TabIndex = 8;
            lblCountError.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // btnApply
            // 
            btnApply.Location = new Point(75, 117);
            btnApply.Name = "btnApply";
            btnApply.Size = new Size(68, 24);
            btnApply.TabIndex = 9;
            btnApply.Text = PluginResources.ApplyFix_btn_Fix;
            btnApply.UseVisualStyleBackColor = true;
            btnApply.Click += btnApply_Click;
            // 
            // tb_ErrorDetails
            // 
            tb_ErrorDetails.AllColumns.Add(Description);
            tb_ErrorDetails.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tb_ErrorDetails.BackColor = SystemColors.Window;
            tb_ErrorDetails.Columns.AddRange(new ColumnHeader[] { Description });
            tb_ErrorDetails.FullRowSelect = true;
            tb_ErrorDetails.HasCollapsibleGroups = false;
            tb_ErrorDetails.HeaderStyle = ColumnHeaderStyle.None;
            tb_ErrorDetails.HideSelection = false;
            tb_ErrorDetails.HighlightBackgroundColor = SystemColors.Highlight;
            tb_ErrorDetails.HighlightForegroundColor = SystemColors.HighlightText;
            tb_ErrorDetails.IsSearchOnSortColumn = false;
            tb_ErrorDetails.Location = new Point(0, 161);
            tb_ErrorDetails.MultiSelect = false;
            tb_ErrorDetails.Name = "tb_ErrorDetails";
            tb_ErrorDetails.OwnerDraw = true;
            tb_ErrorDetails.RowHeight = 70;
            tb_ErrorDetails.SelectColumnsMenuStaysOpen = false;
            tb_ErrorDetails.SelectColumnsOnRightClick = false;
            tb_ErrorDetails.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.None;
            tb_ErrorDetails.ShowFilterMenuOnRightClick = false;
            tb_ErrorDetails.ShowGroups = false;
            tb_ErrorDetails.ShowHeaderInAllViews = false;
            tb_ErrorDetails.ShowSortIndicators = false;
            tb_ErrorDetails.Size = new Size(387, 114);
            tb_ErrorDetails.SortGroupItemsByPrimaryColumn = false;
            tb_ErrorDetails.TabIndex = 10;
            tb_ErrorDetails.UnfocusedHighlightBackgroundColor = SystemColors.Highlight;
            tb_ErrorDetails.UnfocusedHighlightForegroundColor = SystemColors.HighlightText;
            tb_ErrorDetails.UpdateSpaceFillingColumnsWhenDraggingColumnDivider = false;
            tb_ErrorDetails.UseCompatibleStateImageBehavior = false;
            tb_ErrorDetails.UseCustomSelectionColors = true;
            tb_ErrorDetails.View = View.Details;
            tb_ErrorDetails.SelectedIndexChanged += tb_ErrorDetails_SelectedIndexChanged;
            tb_ErrorDetails.DoubleClick += tb_ErrorDetails_DoubleClick;
            // 
            // Description
            // 
            Description.AspectName = "Description";
            Description.CellPadding = null;
            Description.Groupable = false;
            Description.Hideable = false;
            Description.Width = 383;
            Description.WordWrap = true;
            // 
            // btnAbout
            // 
            btnAbout.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnAbout.Location = new Point(218, 117);
            btnAbout.Name = "btnAbout";
            btnAbout.Size = new Size(68, 24);
            btnAbout.TabIndex = 12;
            btnAbout.Text = PluginResources.View_btn_About_error;
            btnAbout.UseVisualStyleBackColor = true;
            btnAbout.Click += btnAbout_Click;
            // 
            // MsGrammarCheckerMessageUi
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(btnAbout);
            Controls.Add(tb_ErrorDetails);
            Controls.Add(btnApply);
            Controls.Add(lblCountError);
            Controls.Add(btnNext);
            Controls.Add(btnPrev);
            Controls.Add(label2);
            Controls.Add(label1);
            Controls.Add(panel_Original);
            MinimumSize = new Size(392, 275);
            Name = "MsGrammarCheckerMessageUi";
            Size = new Size(392, 275);
            ((System.ComponentModel.ISupportInitialize)(tb_ErrorDetails)).EndInit();
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion

        #region Support

        /// <summary>
        /// The live segment in the editor, including user edits and applied fixes.
        /// </summary>
        public ISegment EditedSegment
        {
            get { return _originalSegment.GetDocumentSegment(); }
        }

        /// <summary>
        /// Set by SendBase_OnChange and cleared each time UpdateTargetSegment loads a segment.
        /// </summary>
        public bool HasSegmentChanged
        {
            get { return m_IsChange; }
        }

        public event EventHandler SuggestionChanged;


        /// <summary>
        /// Rechecks the editor's current text and shows error 1, or the no-more-errors view when
        /// the list is empty.
        /// </summary>
        private void InitShowGrammarError()
        {
            RecheckSegment();
            selNumError = 1;
            ShowError(selNumError);
        }


        /// <summary>
        /// ParentForm is only reachable once the control is created, so the closing hook is
        /// attached here rather than in the constructor.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            // find the form
            if (ParentForm != null)
            {
                ParentForm.FormClosing += OnHide;

            }
        }

        /// <summary>
        /// RestoreEnableTagProtection clears m_SSDocEdit, so the later call from Dispose does
        /// nothing.
        /// </summary>
        private void OnHide(object sender, FormClosingEventArgs e)
        {
            RestoreEnableTagProtection();
        }

        /// <summary>
        /// Runs on each content change in the editor: the host is told first, then the errors are
        /// recomputed and the view returns to error 1.
        /// </summary>
        public void originalSegment_IsChange(object sender, EventArgs e)
        {
            SendBase_OnChange();
            InitShowGrammarError();
        }

        /// <summary>
        /// Перепроверить текущий сегмент
        /// </summary>
        private void RecheckSegment()
        {
            // Replaces m_Errors with a fresh check of the editor's plain text; earlier errors and
            // their positions are discarded.
            var segmentVisitor = new SegmentVisitor(_originalSegment.GetDocumentSegment());
            m_Errors = m_Checker.CheckSentence(segmentVisitor.Text.ToString());
        }

        /// <summary>
        /// Сбросить изменения
        /// </summary>
        public void ResetSegment()
        {
            // Reloads the copy made in the constructor, which discards every edit and applied fix,
            // then rechecks.
            UpdateTargetSegment(m_originalSegment);
            InitShowGrammarError();
        }

        /// <summary>
        /// Acts only while a saved value is held, and clearing m_SSDocEdit makes any second call a
        /// no-op.
        /// </summary>
        private void RestoreEnableTagProtection()
        {
            // restore EnableTagProtection value
            if (m_SSDocEdit != null)
            {
                m_SSDocEdit.EnableTagProtection = m_EnableTagProtection;
                m_SSDocEdit = null;

            }
        }

        /// <summary>
        /// Saves the setting once and then disables it; a non-null m_SSDocEdit marks that a value
        /// is saved, so repeated calls cannot overwrite it with false.
        /// </summary>
        private void SaveEnableTagProtection()
        {
            // if first time
            if (m_SSDocEdit == null)
            {
                // Look for document editing view
                m_SSDocEdit = TagProtect.SsDocEdit;

                // save current value
                m_EnableTagProtection = m_SSDocEdit.EnableTagProtection;

                // set new value
                m_SSDocEdit.EnableTagProtection = false;
            }
        }

        /// <summary>
        /// Raises SegmentChanged with null event arguments.
        /// </summary>
        private void SendBase_OnChange()
        {
            m_IsChange = true;
            if (SegmentChanged != null)
                SegmentChanged(this, null);
        }

        /// <summary>
        /// Текст ошибки
        /// </summary>
        /// <param name="pErrorNum">Порядковый номер ошибки</param>
        private void ShowError(int pErrorNum)
        {
            // The list is cleared first, so each call shows the descriptions of only one error.
            tb_ErrorDetails.ClearObjects();
            // pErrorNum is 1-based; any value above the count, including 1 with an empty list,
            // shows the single no-more-errors entry and hides Apply and navigation.
            if (m_Errors == null || m_Errors.Count < pErrorNum)
            {
                _originalSegment.ClearTextMark();
                _originalSegment.Update();
                lblCountError.Text = "";

                btnApply.Visible = false;
                btnPrev.Visible = false;
                btnNext.Visible = false;
                btnAbout.Visible = true;
                tb_ErrorDetails.AddObject(new clsErrorDescription(PluginResources.No_more_errors, false));
            }
            else
            {
                clsGrammarError oGrammarError = m_Errors[pErrorNum - 1];

                _originalSegment.ClearTextMark();
                // End is passed minus one, so an error with Start 4 and End 9 is marked from 4 to
                // 8.
                _originalSegment.AddTextMark(oGrammarError.Location.Start, oGrammarError.Location.End - 1, Color.Red);
                foreach (var d in oGrammarError.Description)
                {
                    tb_ErrorDetails.AddObject(d);
                }

                lblCountError.Text = string.Format(PluginResources.Info_err_in_seg, pErrorNum, m_Errors.Count);
                btnPrev.Enabled = pErrorNum > 1;
                btnNext.Enabled = pErrorNum < m_Errors.Count;

                _originalSegment.Update();

                // Preselects the first description, because btnApply_Click reads the selected row.
                tb_ErrorDetails.SelectedIndex = 0;

                btnApply.Visible = true;
                btnPrev.Visible = true;
                btnNext.Visible = true;
                btnAbout.Visible = true;
            }

        }

        /// <summary>
        /// A double-click applies the description only when its selection has enabled Apply.
        /// </summary>
        private void tb_ErrorDetails_DoubleClick(object sender, EventArgs e)
        {
            if (btnApply.Enabled)
            {
                btnApply_Click(sender, null);
            }
        }

        /// <summary>
        /// Событие выбора пункта фикса ошибки
        /// </summary>
        private void tb_ErrorDetails_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool abilityApplyfix = false;
            SelEventArgs selEventArgs = e as SelEventArgs;
            if (selEventArgs != null)
            {
                var description = selEventArgs.SelectItem as clsErrorDescription;
                if (description != null)
                {
                    abilityApplyfix = description.AbilityApplyfix;
                }
            }

            // Apply is enabled only when the event carries a clsErrorDescription that allows a
            // fix; any other argument type leaves it disabled.
            btnApply.Enabled = abilityApplyfix;
        }

        /// <summary>
        /// Update text in  control documents segment
        /// </summary>
        /// <param name="targetSegment">Document segment to update</param>
        private void UpdateTargetSegment(ISegment targetSegment)
        {
            // The change handler is detached while the content is swapped, so loading a segment is
            // not handled as a user edit and does not trigger a recheck.
            _originalSegment.IsReadOnly = false;
            _originalSegment.SegmentContentChanged -= originalSegment_IsChange;
            _originalSegment.ClearTextMark();

            // Cloned again, so edits in the editor never reach the caller's segment,
            // m_originalSegment included.
            _originalSegment.ReplaceDocumentSegment((targetSegment.Clone() as ISegment));
            m_IsChange = false;
            _originalSegment.Update();

            _originalSegment.SegmentContentChanged += originalSegment_IsChange;
        }

        private bool m_IsChange;
        /// <summary>
        /// The message location, which is the source of TargetParagraphId and TargetSegmentId.
        /// </summary>
        private IMessageLocation m_FromLocation = null;
        private int selNumError;
        private ISegment m_originalSegment;
        private SideBySideDocumentEditingViewWrapper m_SSDocEdit; // The document editing view
        /// <summary>
        /// The tag protection value to put back; it means something only while m_SSDocEdit is
        /// non-null.
        /// </summary>
        private bool m_EnableTagProtection;
        private Panel panel_Original;
        private Label label1;
        private Label label2;
        private Button btnPrev;
        private Button btnNext;
        private Label lblCountError;
        private Button btnApply;
        private StListViewOneCol tb_ErrorDetails;
        private BrightIdeasSoftware.OLVColumn Description;
        private Button btnAbout;
        private IContainer components = null;


        /// <summary>
        /// Raised by SendBase_OnChange, both after an applied fix and after editor edits.
        /// </summary>
        public event EventHandler<EventArgs> SegmentChanged;

        /// <summary>
        /// Номер переводимого сегмента, от которого пришло сообщение об ошибке
        /// </summary>
        public ParagraphUnitId? TargetParagraphId { get { return m_FromLocation.ParagrahUnitId; } }

        /// <summary>
        /// Номер переводимого сегмента, от которого пришло сообщение об ошибке
        /// </summary>
        public SegmentId? TargetSegmentId { get { return m_FromLocation.SegmentId; } }

        #endregion
    }
}
