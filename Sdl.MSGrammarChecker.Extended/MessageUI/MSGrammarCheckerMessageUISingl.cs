/*
 * Shows one grammar-checker message for a target segment: an editable copy with the error span
 * marked in red, the checker's descriptions, and Fix and About error buttons. Tag protection on
 * the side-by-side editor is switched off while the control lives, and restored when its form
 * closes or it is disposed. Fix gets corrected plain text from the checker, diffs it against the
 * current text and writes the diff into the segment's text ranges, then reloads the segment. Any
 * content change, typed or applied, drops the checker, hides Fix and raises SegmentChanged.
 */
namespace Sdl.MSGrammarChecker.Extended.MessageUI
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using Sdl.DesktopEditor.BasicControls.Extended;
    using Sdl.FileTypeSupport.Framework.BilingualApi;
    using Sdl.FileTypeSupport.Framework.IntegrationApi;
    using Sdl.FileTypeSupport.Framework.NativeApi;
    using Sdl.Verification.Api;
    using EvnoRo.Controls.Extended;
    using EvnoRo.GrammarChecking.Api;
    using EvnoRo.SDLStudio.Extended;

    public class MSGrammarCheckerMessageUISingl : UserControl, ISegmentChangedAware, ISuggestionProvider
    {
        public MSGrammarCheckerMessageUISingl(MessageEventArgs messageEventArgs, ISegment originalSegment, string pISOCode)
        {
            // Raised here and lowered in OnHide when the parent form closes.
            FlagMessageUI.IsMessageUI = true;

            // Captures the editor's current tag-protection setting and forces it off until
            // RestoreEnableTagProtection runs.
            SaveEnableTagProtection();

            this.InitializeComponent();
            // Kept as the default checker so that ResetSegment can re-arm it after a content
            // change has set m_Checker to null.
            this.m_CheckerDef = MSGrammarCheckerMain.GrammarCheckerManager.GetChecker(pISOCode);
            this.m_ErrorInfo = messageEventArgs;
            // Cloned so that edits here work on a copy rather than the caller's segment;
            // ResetSegment reloads from this copy.
            this.m_originalSegment = originalSegment.Clone() as ISegment;

            this.panel_Original.Controls.Add(this._originalSegment);
            this._originalSegment.Dock = DockStyle.Fill;
            // Needs m_CheckerDef and m_ErrorInfo set above, since it enables the checker and shows
            // the error.
            this.ResetSegment();
        }
        
        private void btnAbout_Click(object sender, EventArgs e)
        {
            // m_Checker is null after any content change, so About does nothing once the text has
            // been edited.
            if (this.m_Checker != null)
            {
                ISegment newSegment = this._originalSegment.GetDocumentSegment().Clone() as ISegment;
                string segmentText = new SegmentVisitor(newSegment).Text.ToString();
                this.m_Checker.ShowAboutError(segmentText, m_GrammarError);
            }
        }

        public ISegment EditedSegment
        {
            get { return this._originalSegment.GetDocumentSegment(); }
        }

        /// <summary>
        /// True after an edit or an applied fix; reset to false whenever UpdateTargetSegment loads
        /// a segment.
        /// </summary>
        public bool HasSegmentChanged
        {
            get { return this.m_IsChange; }
        }
        
        public ParagraphUnitId? TargetParagraphId
        {
            get { return this.m_ErrorInfo.FromLocation.ParagrahUnitId; }
        }

        public SegmentId? TargetSegmentId
        {
            get { return this.m_ErrorInfo.FromLocation.SegmentId; }
        }
        private void btnApply_Click(object sender, EventArgs e)
        {
            if (this.m_Checker != null)
            {

                // Works on a clone whose text ranges are edited in place below and then loaded
                // into the editor.
                ISegment newSegment = this._originalSegment.GetDocumentSegment().Clone() as ISegment;
                SegmentVisitor segmentVisitor = new SegmentVisitor(newSegment);
                string segmentText = segmentVisitor.Text.ToString();


                // The fix depends on which description row the user selected.
                clsErrorDescription ErrDesc = this.tb_ErrorDetails.SelectedItem.RowObject as clsErrorDescription;
                string fixedText = this.m_Checker.FixError(segmentText, m_GrammarError, ErrDesc);
                // Nothing changes when the checker returns the same text or null.
                if (segmentText != fixedText)
                {
                    if (fixedText != null)
                    {
                        DiffMatchPatch.diff_match_patch dmp = new DiffMatchPatch.diff_match_patch();
                        // The diff ops run in order over the plain text, which the walk below
                        // treats as the text ranges joined end to end; applying them range by
                        // range leaves non-text content between ranges in place.
                        List<DiffMatchPatch.Diff> diffs = dmp.diff_main(segmentText, fixedText, false);
                        string sText;

                        // nRangeNum indexes the current text range and nStrPos is the offset
                        // inside it; together they track where the next diff op lands.
                        int nRangeNum = 0;
                        int nStrPos = 0;
                        IList<IText> textRanges = segmentVisitor.TextRanges;
                        IText textRange = textRanges[0];



                        // Example: with ranges "ab" and "cd" and a diff of EQUAL "ab", DELETE "c",
                        // INSERT "X", EQUAL "d", the EQUAL leaves range 0 at offset 2. The DELETE
                        // overruns range 0, keeps "ab" and cuts range 1 to "d". The INSERT makes
                        // it "Xd" at offset 1, and the last EQUAL ends at offset 2, giving "ab" +
                        // "Xd".
                        foreach (DiffMatchPatch.Diff diff in diffs)
                        {

                            int countSim = diff.text.Length;
                            switch (diff.operation)
                            {
                                case DiffMatchPatch.Operation.DELETE:
                                    sText = textRange.Properties.Text;
                                    // A deletion running past the end of this range keeps the part
                                    // before nStrPos, empties any whole following ranges and trims
                                    // the head of the range where the deletion ends.
                                    if ((diff.text.Length + nStrPos) > textRange.Properties.Text.Length)
                                    {

                                        countSim = countSim - (sText.Length - nStrPos);
                                        textRange.Properties.Text = sText.Substring(0, nStrPos);
                                        nRangeNum = nRangeNum + 1;
                                        nStrPos = 0;
                                        while (nRangeNum < textRanges.Count)
                                        {
                                            textRange = textRanges[nRangeNum];

                                            // A range no longer than what is left to delete is
                                            // emptied; when the count reaches exactly zero the
                                            // loop stops there, leaving that range current at
                                            // offset 0.
                                            if (countSim >= textRange.Properties.Text.Length)
                                            {
                                                countSim = countSim - textRange.Properties.Text.Length;
                                                textRange.Properties.Text = "";
                                                if (countSim != 0)
                                                {
                                                    nRangeNum = nRangeNum + 1;
                                                    continue;
                                                }

                                                break;
                                            }

                                            sText = textRange.Properties.Text;
                                            textRange.Properties.Text = sText.Substring(countSim);
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        // The deletion fits inside this range; nStrPos stays put
                                        // because the text after the cut now starts there.
                                        textRange.Properties.Text = sText.Substring(0, nStrPos) + sText.Substring(nStrPos + countSim);
                                    }

                                    break;

                                case DiffMatchPatch.Operation.INSERT:
                                    sText = textRange.Properties.Text;
                                    // Inserted text goes into the current range at nStrPos, and
                                    // the offset moves past it so later ops land after the
                                    // insertion.
                                    textRange.Properties.Text = sText.Substring(0, nStrPos) + diff.text + sText.Substring(nStrPos);
                                    nStrPos = nStrPos + countSim;

                                    break;

                                case DiffMatchPatch.Operation.EQUAL:
                                    // Equal text is skipped, carrying any remainder into following
                                    // ranges. The test is strictly greater, so a run ending
                                    // exactly at a range end stays in that range, and a following
                                    // insert is appended to it rather than prefixed to the next
                                    // range.
                                    while (nRangeNum < textRanges.Count)
                                    {
                                        textRange = textRanges[nRangeNum];

                                        if ((nStrPos + countSim) > textRange.Properties.Text.Length)
                                        {
                                            // Counts from the range start, then subtracts the
                                            // whole range length, leaving what spills into the
                                            // next range.
                                            countSim = countSim + nStrPos;
                                            nStrPos = 0;
                                            countSim = countSim - textRange.Properties.Text.Length;
                                            nRangeNum = nRangeNum + 1;
                                        }
                                        else
                                        {
                                            nStrPos = nStrPos + countSim;
                                            break;
                                        }
                                    }

                                    break;
                            }
                        }



                        // The content-change handler is detached while the segment loads, so the
                        // change is signalled explicitly on the next line.
                        this.UpdateTargetSegment(newSegment);
                        this.originalSegment_IsChange(this, null);
                    }
                }
            }
        }
        
        
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Covers disposal without the form-closing path; it does nothing if OnHide has
                // already restored the setting.
                this.RestoreEnableTagProtection();
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// No suggestion is offered; changes are reported through EditedSegment and SegmentChanged
        /// instead.
        /// </summary>
        public Suggestion GetSuggestion()
        {
            return null;
        }

        public bool HasSuggestion()
        {
            return false;
        }

        private void InitializeComponent()
        {
            this.panel_Original = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnApply = new System.Windows.Forms.Button();
            this.tb_ErrorDetails = new EvnoRo.Controls.Extended.StListViewOneCol();
            this.Description = new BrightIdeasSoftware.OLVColumn();
            this.btnAbout = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.tb_ErrorDetails)).BeginInit();
            this.SuspendLayout();
            // 
            // panel_Original
            // 
            this.panel_Original.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_Original.Location = new System.Drawing.Point(4, 20);
            this.panel_Original.Name = "panel_Original";
            this.panel_Original.Size = new System.Drawing.Size(383, 87);
            this.panel_Original.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(84, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Target segment:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(4, 141);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Error details:";
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(3, 117);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(68, 24);
            this.btnApply.TabIndex = 9;
            this.btnApply.Text = "&Fix";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // tb_ErrorDetails
            // 
            this.tb_ErrorDetails.AllColumns.Add(this.Description);
            this.tb_ErrorDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_ErrorDetails.BackColor = System.Drawing.SystemColors.Window;
            this.tb_ErrorDetails.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Description});
            this.tb_ErrorDetails.FullRowSelect = true;
            this.tb_ErrorDetails.HasCollapsibleGroups = false;
            this.tb_ErrorDetails.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.tb_ErrorDetails.HideSelection = false;
            this.tb_ErrorDetails.IsSearchOnSortColumn = false;
            this.tb_ErrorDetails.Location = new System.Drawing.Point(0, 161);
            this.tb_ErrorDetails.MultiSelect = false;
            this.tb_ErrorDetails.Name = "tb_ErrorDetails";
            this.tb_ErrorDetails.OwnerDraw = true;
            this.tb_ErrorDetails.RowHeight = 70;
            this.tb_ErrorDetails.SelectColumnsMenuStaysOpen = false;
            this.tb_ErrorDetails.SelectColumnsOnRightClick = false;
            this.tb_ErrorDetails.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.None;
            this.tb_ErrorDetails.ShowFilterMenuOnRightClick = false;
            this.tb_ErrorDetails.ShowGroups = false;
            this.tb_ErrorDetails.ShowHeaderInAllViews = false;
            this.tb_ErrorDetails.ShowSortIndicators = false;
            this.tb_ErrorDetails.Size = new System.Drawing.Size(387, 114);
            this.tb_ErrorDetails.SortGroupItemsByPrimaryColumn = false;
            this.tb_ErrorDetails.TabIndex = 10;
            this.tb_ErrorDetails.UpdateSpaceFillingColumnsWhenDraggingColumnDivider = false;
            this.tb_ErrorDetails.UseCompatibleStateImageBehavior = false;
            this.tb_ErrorDetails.UseCustomSelectionColors = true;
            this.tb_ErrorDetails.View = System.Windows.Forms.View.Details;
            this.tb_ErrorDetails.SelectedIndexChanged += new System.EventHandler(this.tb_ErrorDetails_SelectedIndexChanged);
            this.tb_ErrorDetails.DoubleClick += new System.EventHandler(this.tb_ErrorDetails_DoubleClick);
            // 
            // Description
            // 
            this.Description.AspectName = "Description";
            this.Description.CellPadding = null;
            this.Description.Groupable = false;
            this.Description.Hideable = false;
            this.Description.IsEditable = false;
            this.Description.Searchable = false;
            this.Description.ShowTextInHeader = false;
            this.Description.Sortable = false;
            this.Description.UseFiltering = false;
            this.Description.Width = 383;
            this.Description.WordWrap = true;
            // 
            // btnAbout
            // 
            this.btnAbout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAbout.Location = new System.Drawing.Point(319, 117);
            this.btnAbout.Name = "btnAbout";
            this.btnAbout.Size = new System.Drawing.Size(68, 24);
            this.btnAbout.TabIndex = 11;
            this.btnAbout.Text = "&About error";
            this.btnAbout.UseVisualStyleBackColor = true;
            this.btnAbout.Click += new System.EventHandler(this.btnAbout_Click);
            // 
            // MSGrammarCheckerMessageUISingl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnAbout);
            this.Controls.Add(this.tb_ErrorDetails);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel_Original);
            this.MinimumSize = new System.Drawing.Size(392, 275);
            this.Name = "MSGrammarCheckerMessageUISingl";
            this.Size = new System.Drawing.Size(392, 275);
            ((System.ComponentModel.ISupportInitialize)(this.tb_ErrorDetails)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// ParentForm is known only once the control sits on a form, so the closing hook is
        /// attached here rather than in the constructor.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            if (this.ParentForm != null)
            {
                this.ParentForm.FormClosing += this.OnHide;
            }
         }

        
        /// <summary>
        /// Clears the flag set in the constructor and restores tag protection as the message form
        /// closes.
        /// </summary>
        private void OnHide(object sender, FormClosingEventArgs e)
        {
            this.RestoreEnableTagProtection();
            FlagMessageUI.IsMessageUI = false;
        }
        public void originalSegment_IsChange (object sender, EventArgs e)
        {
            // An edit makes the marked span and the checker's fixes stale. Dropping the checker
            // also turns About into a no-op, and Fix and the list stay off until ResetSegment.
            this.m_Checker = null;
            this.btnApply.Visible = false;
            this.tb_ErrorDetails.Enabled = false;
            this._originalSegment.ClearTextMark();
            this._originalSegment.Update();
            this.SendBase_OnChange();
        }
        
        /// <summary>
        /// Reloads the pristine clone from the constructor, re-arms the default checker and redraws
        /// the error, undoing edits and applied fixes.
        /// </summary>
        public void ResetSegment()
        {
            this.UpdateTargetSegment(this.m_originalSegment);
            this.m_Checker = this.m_CheckerDef;
            this.ShowError(this.m_ErrorInfo);
        }

        private void RestoreEnableTagProtection()
        {
            // m_SSDocEdit is non-null only while protection is overridden; nulling it makes a
            // second restore, such as from Dispose, a no-op.
            if (this.m_SSDocEdit != null)
            {
                this.m_SSDocEdit.EnableTagProtection = this.m_EnableTagProtection;
                this.m_SSDocEdit = null;
            }
        }

        private void SaveEnableTagProtection()
        {
            // Captures only while nothing is held, so a repeat call cannot store the forced false
            // as the value to restore.
            if (this.m_SSDocEdit == null)
            {
                this.m_SSDocEdit = TagProtect.SsDocEdit;
                this.m_EnableTagProtection = this.m_SSDocEdit.EnableTagProtection;
                this.m_SSDocEdit.EnableTagProtection = false;
            }
        }

        private void SendBase_OnChange()
        {
            this.m_IsChange = true;

            if (this.SegmentChanged != null)
            {
                // Raised with null event args, so subscribers get only the sender.
                this.SegmentChanged(this, null);
            }
        }

        public event EventHandler<System.EventArgs> SegmentChanged;
        public event EventHandler SuggestionChanged;

        private void ShowError(MessageEventArgs a_Err)
        {
            m_GrammarError = null;
            this.tb_ErrorDetails.ClearObjects();
            this._originalSegment.ClearTextMark();
            // The red mark is drawn only when both ends of the error location are known.
            if ((a_Err.FromLocation != null) && (a_Err.UptoLocation != null))
            {
                this._originalSegment.AddTextMark(a_Err.FromLocation.ParagraphLocation, a_Err.UptoLocation.ParagraphLocation, Color.Red);
            }
            MSGrammarCheckerMessageData sData = a_Err.ExtendedData as MSGrammarCheckerMessageData;

            bool bApply = false;
            if (sData != null)
            {
                m_GrammarError = sData.ErrorDetails;
                // Fix is shown if any description can apply a fix; whether it is enabled follows
                // the selected row.
                foreach (clsErrorDescription  Descr in m_GrammarError.Description)
                {
                    this.tb_ErrorDetails.AddObject(Descr);
                    if (Descr.AbilityApplyfix)
                        {
                        bApply = true;
                    }
                }
            }
            this._originalSegment.Update();
            // Selecting the first row lets the selection handler decide whether Fix is enabled.
            this.tb_ErrorDetails.SelectedIndex = 0;
            this.btnApply.Visible = bApply;
            this.tb_ErrorDetails.Enabled = true;
            this.btnAbout.Visible = sData != null && sData.ErrorDetails.AbilityAboutErr;
        }

        private void tb_ErrorDetails_DoubleClick(object sender, EventArgs e)
        {
            // Checks Enabled, not Visible. After an edit the button is hidden, and btnApply_Click
            // then does nothing because m_Checker is null.
            if (this.btnApply.Enabled)
            {
                this.btnApply_Click(sender, null);
            }
        }

        private void tb_ErrorDetails_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool bApply = false;
            // Only SelEventArgs carry the selected item; any other args leave Fix disabled.
            if (e is SelEventArgs selEventArgs)
            {
                clsErrorDescription itemDes_Err = selEventArgs.SelectItem as clsErrorDescription;
                if (itemDes_Err != null)
                    {
                    bApply = itemDes_Err.AbilityApplyfix;
                }
            }
            this.btnApply.Enabled = bApply;
        }

        private void UpdateTargetSegment (ISegment targetSegment)
        {
            this._originalSegment.IsReadOnly = false;
            // Detached during the replace so that loading a segment is not counted as a user
            // change; it is reattached at the end, after m_IsChange is reset.
            this._originalSegment.SegmentContentChanged -= this.originalSegment_IsChange;
            this._originalSegment.ClearTextMark();
            // Loads another clone, so later edits in the editor do not touch the stored segment
            // (m_originalSegment or the fixed copy).
            this._originalSegment.ReplaceDocumentSegment(targetSegment.Clone() as ISegment);
            this._originalSegment.Update();
            this.m_IsChange = false;
            this._originalSegment.SegmentContentChanged += this.originalSegment_IsChange;
        }
        bool m_IsChange;
        clsGrammarError m_GrammarError;
        /// <summary>
        /// Editor holding the working copy; placed in panel_Original by the constructor.
        /// </summary>
        readonly BasicSegmentEditControlWithHighlighting _originalSegment = new BasicSegmentEditControlWithHighlighting();
        /// <summary>
        /// Pristine copy of the segment passed in, reloaded by ResetSegment.
        /// </summary>
        ISegment m_originalSegment;

        SideBySideDocumentEditingViewWrapper m_SSDocEdit;
        /// <summary>
        /// Tag-protection value to put back on m_SSDocEdit.
        /// </summary>
        bool m_EnableTagProtection;

        /// <summary>
        /// Active checker; null after any content change, which turns Fix and About into no-ops.
        /// </summary>
        IGrammarChecker m_Checker;
        IGrammarChecker m_CheckerDef;
        MessageEventArgs m_ErrorInfo;

        private Panel panel_Original;
        private Label label1;
        private Label label2;
        private System.Windows.Forms.Button btnApply;
        private EvnoRo.Controls.Extended.StListViewOneCol tb_ErrorDetails;
        private BrightIdeasSoftware.OLVColumn Description;
        private System.Windows.Forms.Button btnAbout;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
    }
}
