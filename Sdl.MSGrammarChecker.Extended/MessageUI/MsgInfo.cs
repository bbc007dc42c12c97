/*
 * Shows a verification message's text centred in a label that fills the control, and offers no
 * suggestion or fix.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Sdl.FileTypeSupport.Framework.IntegrationApi;
using Sdl.Verification.Api;

namespace Sdl.MSGrammarChecker.Extended.MessageUI
{
    /// <summary>
    /// Отображение сообщения об ошибке
    /// </summary>
    public class MsgInfo : UserControl, ISuggestionProvider
    {
        /// <summary>
        /// The text is set only here; nothing in this class changes it afterwards.
        /// </summary>
        public MsgInfo(MessageEventArgs messageEventArgs)
        {
            InitializeComponent();
            lblInfo.Text = messageEventArgs.Message;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only components is released here; the label goes with the child controls that the
            // base Dispose releases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region ISuggestionProvider Members

        /// <summary>
        /// Always null, matching HasSuggestion returning false, so the host never gets anything to
        /// apply from this control.
        /// </summary>
        public Suggestion GetSuggestion()
        {
            return null;
        }
        public bool HasSuggestion()
        {
            return false;
        }

        public event EventHandler SuggestionChanged;

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblInfo = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblInfo.Location = new System.Drawing.Point(0, 0);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(339, 150);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // MsgInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblInfo);
            this.Name = "MsgInfo";
            this.Size = new System.Drawing.Size(339, 150);
            this.ResumeLayout(false);

        }

        #endregion

        private Label lblInfo;
        private IContainer components = null;

    }
}
