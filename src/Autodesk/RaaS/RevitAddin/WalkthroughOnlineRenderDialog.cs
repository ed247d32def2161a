/*
 * Shows a fixed-size modal dialog for rendering a walkthrough video. The user picks a walkthrough,
 * render quality, video size, aspect ratio and file format, and can tick a notification checkbox.
 * The constructor builds the controls, fills each drop-down list and selects its first entry.
 * Start and Cancel set DialogResult to OK or Cancel and close the form, so a caller using
 * ShowDialog can tell which was pressed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace Autodesk.RaaS.RevitAddin
{
    internal class WalkthroughOnlineRenderDialog : Form
    {
        /// <summary>
        /// Dispose releases this container only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelPromption;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.LinkLabel linkLabelLearnMore;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox WalkthroughList;
        private System.Windows.Forms.ComboBox RenderQualityList;
        private System.Windows.Forms.ComboBox VideoSizeList;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox FileFormatList;
        private System.Windows.Forms.CheckBox NotifyCheckBox;
        private System.Windows.Forms.Button RenderHelpButton;
        private System.Windows.Forms.Button StartRenderingButton;
        private System.Windows.Forms.Button RenderCancelButton;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ComboBox AspectRationList;
        private System.Windows.Forms.Label label5;

        internal WalkthroughOnlineRenderDialog() : base()
        {
            // Must run before the Populate calls, because they use combo boxes created here and
            // would throw NullReferenceException on null fields.
            InitializeComponent();

            PopulateWalkthroughList();
            PopulateRenderQualityList();
            PopulateVideoSizeList();
            PopulateFileFormatList();
            PopulateAspectRatioList();

            // The notification option starts ticked.
            NotifyCheckBox.Checked = true;

            // Subscribing after the lists are filled means setting SelectedIndex to 0 during
            // population does not raise this handler.
            WalkthroughList.SelectedIndexChanged += new EventHandler(WalkthroughList_SelectedIndexChanged);
        }

        private void HelpButton_Click(object sender, EventArgs e)
        {
            Autodesk.Revit.UI.TaskDialog.Show("Render Video", "Help file not ready!");
        }

        private void WalkthroughList_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void StartRenderingButton_Click(object sender, EventArgs e)
        {
            // A form shown with ShowDialog returns this value to its caller, so Start maps to OK.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void PopulateWalkthroughList()
        {
            // Clearing first means a repeated call replaces the entries rather than appending
            // duplicates.
            WalkthroughList.Items.Clear();
            WalkthroughList.Items.AddRange(new string[]{
                        "First floor - north to south",
                        "Fly into Building"});
            // Setting index 0 needs at least one item, or it throws ArgumentOutOfRangeException.
            // Two are added just above.
            WalkthroughList.SelectedIndex = 0;
        }


        private void PopulateRenderQualityList()
        {
            RenderQualityList.Items.Clear();
            // Entries are localized resource strings ordered low, standard, best, so the default
            // at index 0 is the lowest quality.
            RenderQualityList.Items.AddRange(new string[]{
                        Properties.Resources.STR_WT_QUALITY_LOW,
                        Properties.Resources.STR_WT_QUALITY_STAND,
                        Properties.Resources.STR_WT_QUALITY_BEST});
            RenderQualityList.SelectedIndex = 0;
        }

        private void PopulateVideoSizeList()
        {
            VideoSizeList.Items.Clear();
            // Four size entries, with the first as the default.
            VideoSizeList.Items.AddRange(new string[]{
                        Properties.Resources.STR_WT_VIDEOSIZE_LOW,
                        Properties.Resources.STR_WT_VIDEOSIZE_STAND,
                        Properties.Resources.STR_WT_VIDEOSIZE_HIGH_1,
                        Properties.Resources.STR_WT_VIDEOSIZE_HIGH_2});
            VideoSizeList.SelectedIndex = 0;
        }

        private void PopulateFileFormatList()
        {
            FileFormatList.Items.Clear();
            // Five format entries, with the first as the default.
            FileFormatList.Items.AddRange(new string[]{
                        Properties.Resources.STR_WT_FILEFORMAT_AVI_DivX,
                        Properties.Resources.STR_WT_FILEFORMAT_AVI_MPEG4,
                        Properties.Resources.STR_WT_FILEFORMAT_WMV,
                        Properties.Resources.STR_WT_FILEFORMAT_MOV,
                        Properties.Resources.STR_WT_FILEFORMAT_FLV});
            FileFormatList.SelectedIndex = 0;
        }

        private void PopulateAspectRatioList()
        {
            AspectRationList.Items.Clear();
            // Five aspect ratio entries, with the first as the default.
            AspectRationList.Items.AddRange(new string[]{
                        Properties.Resources.STR_WT_AR_NATURAL,
                        Properties.Resources.STR_WT_AR_LETTERBOX,
                        Properties.Resources.STR_WT_AR_FRAME,
                        Properties.Resources.STR_WT_AR_LETTERBOX_2,
                        Properties.Resources.STR_WT_AR_FRAME_2});
            AspectRationList.SelectedIndex = 0;
        }

        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose call, not on the
            // finalizer path where disposing is false.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates every control, sets positions and tab order, and loads localized text through
        /// ComponentResourceManager. It wires the Help, Start and Cancel click handlers and places
        /// those buttons on the bottom panel. Layout is suspended during setup and resumed at the
        /// end.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WalkthroughOnlineRenderDialog));
            this.labelPromption = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.linkLabelLearnMore = new System.Windows.Forms.LinkLabel();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.WalkthroughList = new System.Windows.Forms.ComboBox();
            this.RenderQualityList = new System.Windows.Forms.ComboBox();
            this.VideoSizeList = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.FileFormatList = new System.Windows.Forms.ComboBox();
            this.NotifyCheckBox = new System.Windows.Forms.CheckBox();
            this.RenderHelpButton = new System.Windows.Forms.Button();
            this.StartRenderingButton = new System.Windows.Forms.Button();
            this.RenderCancelButton = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.AspectRationList = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelPromption
            // 
            this.labelPromption.AutoSize = true;
            this.labelPromption.Location = new System.Drawing.Point(12, 12);
            this.labelPromption.Name = "labelPromption";
            this.labelPromption.Size = new System.Drawing.Size(386, 26);
            this.labelPromption.TabIndex = 0;
            this.labelPromption.Text = resources.GetString("labelPromption.Text");
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(42, 61);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = resources.GetString("label1.Text");
            // 
            // linkLabelLearnMore
            // 
            this.linkLabelLearnMore.AutoSize = true;
            this.linkLabelLearnMore.Location = new System.Drawing.Point(332, 24);
            this.linkLabelLearnMore.Name = "linkLabelLearnMore";
            this.linkLabelLearnMore.Size = new System.Drawing.Size(69, 13);
            this.linkLabelLearnMore.TabIndex = 2;
            this.linkLabelLearnMore.TabStop = true;
            this.linkLabelLearnMore.Text = resources.GetString("linkLabelLearnMore.Text");
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(71, 92);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(39, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = resources.GetString("label2.Text");
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(53, 123);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(57, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = resources.GetString("label3.Text");
            // 
            // WalkthroughList
            // 
            this.WalkthroughList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.WalkthroughList.FormattingEnabled = true;
            this.WalkthroughList.Location = new System.Drawing.Point(134, 57);
            this.WalkthroughList.Name = "WalkthroughList";
            this.WalkthroughList.Size = new System.Drawing.Size(205, 21);
            this.WalkthroughList.TabIndex = 6;
            // 
            // RenderQualityList
            // 
            this.RenderQualityList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.RenderQualityList.FormattingEnabled = true;
            this.RenderQualityList.Location = new System.Drawing.Point(134, 88);
            this.RenderQualityList.Name = "RenderQualityList";
            this.RenderQualityList.Size = new System.Drawing.Size(205, 21);
            this.RenderQualityList.TabIndex = 7;
            // 
            // VideoSizeList
            // 
            this.VideoSizeList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.VideoSizeList.FormattingEnabled = true;
            this.VideoSizeList.Location = new System.Drawing.Point(134, 119);
            this.VideoSizeList.Name = "VideoSizeList";
            this.VideoSizeList.Size = new System.Drawing.Size(205, 21);
            this.VideoSizeList.TabIndex = 8;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(52, 185);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(58, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = resources.GetString("label4.Text");
            // 
            // FileFormatList
            // 
            this.FileFormatList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FileFormatList.FormattingEnabled = true;
            this.FileFormatList.Location = new System.Drawing.Point(134, 181);
            this.FileFormatList.Name = "FileFormatList";
            this.FileFormatList.Size = new System.Drawing.Size(205, 21);
            this.FileFormatList.TabIndex = 10;
            // 
            // NotifyCheckBox
            // 
            this.NotifyCheckBox.AutoSize = true;
            this.NotifyCheckBox.Location = new System.Drawing.Point(134, 216);
            this.NotifyCheckBox.Name = "NotifyCheckBox";
            this.NotifyCheckBox.Size = new System.Drawing.Size(189, 17);
            this.NotifyCheckBox.TabIndex = 11;
            this.NotifyCheckBox.Text = resources.GetString("NotifyCheckBox.Text");
            this.NotifyCheckBox.UseVisualStyleBackColor = true;
            // 
            // RenderHelpButton
            // 
            this.RenderHelpButton.Location = new System.Drawing.Point(16, 8);
            this.RenderHelpButton.Name = "RenderHelpButton";
            this.RenderHelpButton.Size = new System.Drawing.Size(56, 23);
            this.RenderHelpButton.TabIndex = 12;
            this.RenderHelpButton.Text = resources.GetString("RenderHelpButton.Text");
            this.RenderHelpButton.UseVisualStyleBackColor = true;
            this.RenderHelpButton.Click += new System.EventHandler(this.HelpButton_Click);
            // 
            // StartRenderingButton
            // 
            this.StartRenderingButton.Location = new System.Drawing.Point(264, 8);
            this.StartRenderingButton.Name = "StartRenderingButton";
            this.StartRenderingButton.Size = new System.Drawing.Size(108, 23);
            this.StartRenderingButton.TabIndex = 13;
            this.StartRenderingButton.Text = resources.GetString("StartRenderingButton.Text");
            this.StartRenderingButton.UseVisualStyleBackColor = true;
            this.StartRenderingButton.Click += new System.EventHandler(this.StartRenderingButton_Click);
            // 
            // RenderCancelButton
            // 
            this.RenderCancelButton.Location = new System.Drawing.Point(380, 8);
            this.RenderCancelButton.Name = "RenderCancelButton";
            this.RenderCancelButton.Size = new System.Drawing.Size(56, 23);
            this.RenderCancelButton.TabIndex = 14;
            this.RenderCancelButton.Text = resources.GetString("RenderCancelButton.Text");
            this.RenderCancelButton.UseVisualStyleBackColor = true;
            this.RenderCancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.panel1.Controls.Add(this.RenderHelpButton);
            this.panel1.Controls.Add(this.RenderCancelButton);
            this.panel1.Controls.Add(this.StartRenderingButton);
            this.panel1.Location = new System.Drawing.Point(-2, 256);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(454, 40);
            this.panel1.TabIndex = 15;
            // 
            // AspectRationList
            // 
            this.AspectRationList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.AspectRationList.FormattingEnabled = true;
            this.AspectRationList.Location = new System.Drawing.Point(134, 150);
            this.AspectRationList.Name = "AspectRationList";
            this.AspectRationList.Size = new System.Drawing.Size(205, 21);
            this.AspectRationList.TabIndex = 16;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(36, 154);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(74, 13);
            this.label5.TabIndex = 17;
            this.label5.Text = resources.GetString("label5.Text");
            // 
            // WalkthroughOnlineRenderDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(447, 294);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.AspectRationList);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.NotifyCheckBox);
            this.Controls.Add(this.FileFormatList);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.VideoSizeList);
            this.Controls.Add(this.RenderQualityList);
            this.Controls.Add(this.WalkthroughList);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.linkLabelLearnMore);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labelPromption);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WalkthroughOnlineRenderDialog";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = resources.GetString("$this.Text");
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
