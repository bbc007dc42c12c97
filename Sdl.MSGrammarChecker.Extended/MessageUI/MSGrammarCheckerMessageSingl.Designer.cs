using System;
using System.Drawing;
using System.Windows.Forms;
using Sdl.Core.Settings;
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
    partial class MSGrammarCheckerMessageSingl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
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
            this.btnAbout.Location = new System.Drawing.Point(320, 117);
            this.btnAbout.Name = "btnAbout";
            this.btnAbout.Size = new System.Drawing.Size(67, 24);
            this.btnAbout.TabIndex = 11;
            this.btnAbout.Text = "&About error";
            this.btnAbout.UseVisualStyleBackColor = true;
            this.btnAbout.Click += new System.EventHandler(this.btnAbout_Click);
            // 
            // MSGrammarCheckerMessageUI_Singl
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
            this.Name = "MSGrammarCheckerMessageUI_Singl";
            this.Size = new System.Drawing.Size(392, 275);
            ((System.ComponentModel.ISupportInitialize)(this.tb_ErrorDetails)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panel_Original;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnApply;
        private StListViewOneCol tb_ErrorDetails;
        private BrightIdeasSoftware.OLVColumn Description;
        private Button btnAbout;
    }
}
