/*
 * Provides the options panel. One group box holds the general checker options, another holds the
 * segment types to ignore, and a label shows the assembly version. Each public bool property maps
 * directly to one check box's Checked state, so callers read and write options without touching
 * the controls, and the control keeps no other copy of the values.
 */
using System;
using System.Windows.Forms;

namespace Sdl.MSGrammarChecker.Extended
{
    public class MSGrammarCheckerUI : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// The Checked states set in InitializeComponent (Locked, ShowErrDesc and
        /// ActivateDuringTranslation on, the other two off) match the defaults in
        /// GrammarCheckerSettings, but the settings page overwrites them from the stored settings
        /// when it is activated.
        /// </summary>
        private System.Windows.Forms.GroupBox _ignoreSegmentTypesGroupBox;
        private System.Windows.Forms.CheckBox _skipLockedSegmentsCheckBox;
        private System.Windows.Forms.CheckBox _skipContextMatchSegmentsCheckBox;
        private System.Windows.Forms.CheckBox _skipHundredPercentMatchSegmentsCheckBox;
        private System.Windows.Forms.GroupBox _GramCheckOptions;
        private System.Windows.Forms.CheckBox _ShowErrDesc;
        private System.Windows.Forms.CheckBox _ActivateDuringTranslation;
        private Label lblVersion;

        public bool ActivateDuringTranslation
        {
            get { return _ActivateDuringTranslation.Checked; }
            set { _ActivateDuringTranslation.Checked = value; }
        }
        public bool ShowErrDesc
        {
            get { return _ShowErrDesc.Checked; }
            set { _ShowErrDesc.Checked = value; }
        }
        public bool skipContextMatchSegmentsCheckBox
        {
            get { return _skipContextMatchSegmentsCheckBox.Checked; }
            set { _skipContextMatchSegmentsCheckBox.Checked = value; }
        }
        public bool skipHundredPercentMatchSegmentsCheckBox
        {
            get { return _skipHundredPercentMatchSegmentsCheckBox.Checked; }
            set { _skipHundredPercentMatchSegmentsCheckBox.Checked = value; }
        }
        public bool skipLockedSegmentsCheckBox
        {
            get { return _skipLockedSegmentsCheckBox.Checked; }
            set { _skipLockedSegmentsCheckBox.Checked = value; }
        }

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public MSGrammarCheckerUI()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // This must follow InitializeComponent, which creates lblVersion. It replaces the
            // designer's placeholder text with the version of the assembly that contains this
            // control.
            this.lblVersion.Text = typeof(MSGrammarCheckerUI).Assembly.GetName().Version.ToString();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only a disposing call releases the components container; base.Dispose then handles
            // the control and its child controls.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._ignoreSegmentTypesGroupBox = new System.Windows.Forms.GroupBox();
            this._skipContextMatchSegmentsCheckBox = new System.Windows.Forms.CheckBox();
            this._skipHundredPercentMatchSegmentsCheckBox = new System.Windows.Forms.CheckBox();
            this._skipLockedSegmentsCheckBox = new System.Windows.Forms.CheckBox();
            this._GramCheckOptions = new System.Windows.Forms.GroupBox();
            this._ActivateDuringTranslation = new System.Windows.Forms.CheckBox();
            this._ShowErrDesc = new System.Windows.Forms.CheckBox();
            this.lblVersion = new System.Windows.Forms.Label();
            this._ignoreSegmentTypesGroupBox.SuspendLayout();
            this._GramCheckOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // _ignoreSegmentTypesGroupBox
            // 
            this._ignoreSegmentTypesGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._ignoreSegmentTypesGroupBox.Controls.Add(this._skipContextMatchSegmentsCheckBox);
            this._ignoreSegmentTypesGroupBox.Controls.Add(this._skipHundredPercentMatchSegmentsCheckBox);
            this._ignoreSegmentTypesGroupBox.Controls.Add(this._skipLockedSegmentsCheckBox);
            this._ignoreSegmentTypesGroupBox.Location = new System.Drawing.Point(8, 80);
            this._ignoreSegmentTypesGroupBox.Name = "_ignoreSegmentTypesGroupBox";
            this._ignoreSegmentTypesGroupBox.Size = new System.Drawing.Size(324, 281);
            this._ignoreSegmentTypesGroupBox.TabIndex = 0;
            this._ignoreSegmentTypesGroupBox.TabStop = false;
            this._ignoreSegmentTypesGroupBox.Text = "&Ignore Segment Types:";
            // 
            // _skipContextMatchSegmentsCheckBox
            // 
            this._skipContextMatchSegmentsCheckBox.AutoSize = true;
            this._skipContextMatchSegmentsCheckBox.Location = new System.Drawing.Point(14, 65);
            this._skipContextMatchSegmentsCheckBox.Name = "_skipContextMatchSegmentsCheckBox";
            this._skipContextMatchSegmentsCheckBox.Size = new System.Drawing.Size(204, 17);
            this._skipContextMatchSegmentsCheckBox.TabIndex = 4;
            this._skipContextMatchSegmentsCheckBox.Text = "Context matches and PerfectMatches";
            this._skipContextMatchSegmentsCheckBox.UseVisualStyleBackColor = true;
            // 
            // _skipHundredPercentMatchSegmentsCheckBox
            // 
            this._skipHundredPercentMatchSegmentsCheckBox.AutoSize = true;
            this._skipHundredPercentMatchSegmentsCheckBox.Location = new System.Drawing.Point(14, 42);
            this._skipHundredPercentMatchSegmentsCheckBox.Name = "_skipHundredPercentMatchSegmentsCheckBox";
            this._skipHundredPercentMatchSegmentsCheckBox.Size = new System.Drawing.Size(95, 17);
            this._skipHundredPercentMatchSegmentsCheckBox.TabIndex = 3;
            this._skipHundredPercentMatchSegmentsCheckBox.Text = "&100% matches";
            this._skipHundredPercentMatchSegmentsCheckBox.UseVisualStyleBackColor = true;
            // 
            // _skipLockedSegmentsCheckBox
            // 
            this._skipLockedSegmentsCheckBox.AutoSize = true;
            this._skipLockedSegmentsCheckBox.Checked = true;
            this._skipLockedSegmentsCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this._skipLockedSegmentsCheckBox.Location = new System.Drawing.Point(14, 19);
            this._skipLockedSegmentsCheckBox.Name = "_skipLockedSegmentsCheckBox";
            this._skipLockedSegmentsCheckBox.Size = new System.Drawing.Size(62, 17);
            this._skipLockedSegmentsCheckBox.TabIndex = 2;
            this._skipLockedSegmentsCheckBox.Text = "&Locked";
            this._skipLockedSegmentsCheckBox.UseVisualStyleBackColor = true;
            // 
            // _GramCheckOptions
            // 
            this._GramCheckOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._GramCheckOptions.Controls.Add(this._ActivateDuringTranslation);
            this._GramCheckOptions.Controls.Add(this._ShowErrDesc);
            this._GramCheckOptions.Location = new System.Drawing.Point(8, 3);
            this._GramCheckOptions.Name = "_GramCheckOptions";
            this._GramCheckOptions.Size = new System.Drawing.Size(324, 71);
            this._GramCheckOptions.TabIndex = 1;
            this._GramCheckOptions.TabStop = false;
            this._GramCheckOptions.Text = "Grammar Checker options:";
            // 
            // _ActivateDuringTranslation
            // 
            this._ActivateDuringTranslation.Checked = true;
            this._ActivateDuringTranslation.CheckState = System.Windows.Forms.CheckState.Checked;
            this._ActivateDuringTranslation.Location = new System.Drawing.Point(14, 44);
            this._ActivateDuringTranslation.Name = "_ActivateDuringTranslation";
            this._ActivateDuringTranslation.Size = new System.Drawing.Size(294, 19);
            this._ActivateDuringTranslation.TabIndex = 1;
            this._ActivateDuringTranslation.Text = "Check Grammar during translation";
            this._ActivateDuringTranslation.UseVisualStyleBackColor = true;
            // 
            // _ShowErrDesc
            // 
            this._ShowErrDesc.Checked = true;
            this._ShowErrDesc.CheckState = System.Windows.Forms.CheckState.Checked;
            this._ShowErrDesc.Location = new System.Drawing.Point(14, 19);
            this._ShowErrDesc.Name = "_ShowErrDesc";
            this._ShowErrDesc.Size = new System.Drawing.Size(294, 19);
            this._ShowErrDesc.TabIndex = 0;
            this._ShowErrDesc.Text = "Show error description (generates report slowly)";
            this._ShowErrDesc.UseVisualStyleBackColor = true;
            // 
            // lblVersion
            // 
            this.lblVersion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblVersion.Location = new System.Drawing.Point(5, 364);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(327, 17);
            this.lblVersion.TabIndex = 6;
            this.lblVersion.Text = "label1";
            this.lblVersion.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // MSGrammarCheckerUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this._GramCheckOptions);
            this.Controls.Add(this._ignoreSegmentTypesGroupBox);
            this.Name = "MSGrammarCheckerUI";
            this.Size = new System.Drawing.Size(342, 383);
            this._ignoreSegmentTypesGroupBox.ResumeLayout(false);
            this._ignoreSegmentTypesGroupBox.PerformLayout();
            this._GramCheckOptions.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
