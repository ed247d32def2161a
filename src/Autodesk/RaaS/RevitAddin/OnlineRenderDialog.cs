/*
 * Defines a serializable authentication exception and a fixed-size modal WinForms dialog where the
 * user picks views, still or panorama output, quality, image size, file format and mail
 * notification for an online render. The constructor must create the view picker before
 * InitializeComponent configures it. It then fills each list from the RenderSetting it is given
 * and restores earlier picks from the shared SelectionStatus. The handlers for the view drop-down,
 * output type and size list keep the controls consistent, and UpdateImageSize is their shared
 * refresh step. Start writes the picks into the RenderSetting and back into SelectionStatus, then
 * closes with OK, or with No if anything throws; Cancel closes with Cancel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using Autodesk.RaaS.RevitAddin.Properties;

namespace Autodesk.RaaS.RevitAddin
{
    /// <summary>
    /// Carries only a message and an optional inner exception; the protected constructor lets the
    /// serializer rebuild it.
    /// </summary>
    [Serializable()]
    public class AuthenException : System.Exception
    {
        public AuthenException() : base() { }
        public AuthenException(string errMsg) : base(errMsg) { }
        public AuthenException(string errMsg, Exception innerException)
            : base(errMsg, innerException) { }
        protected AuthenException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// Summary description for OnlineRenderDialog.
    /// </summary>
    internal class OnlineRenderDialog : Form
    {
        private System.ComponentModel.IContainer components = null;
        RaaSLabel labelPromption;
        RaaSLabel label1;
        RaaSLabel label2;
        RaaSLabel labelImageSize;
        /// <summary>
        /// Created in the constructor rather than in InitializeComponent, because its constructor
        /// takes the number of views in the setting.
        /// </summary>
        CheckListPopupComboBox ViewsList;
        System.Windows.Forms.ComboBox RenderQualityList;
        System.Windows.Forms.ComboBox ImageSizeList;
        RaaSLabel labelFileFormat;
        System.Windows.Forms.ComboBox FileFormatList;
        RaaSCheckBox NotifyCheckBox;
        System.Windows.Forms.ComboBox OutputTypeList;
        RaaSLabel label5;
        System.Windows.Forms.ToolTip toolTip1;
        RaaSButton StartRenderingButton;
        RaaSButton RenderCancelButton;
        RaaSButton RenderHelpButton;
        private Panel panel1;
        private Label labelSep;

        private RenderSetting _RenderSetting;                       // the input setting object for this dialog.
        private string _Active3DView = null;                        // active 3D view
        private bool _SelectPanorama = false;                       // user select panorama
        private int _ZoomDetailIdx;                                 // 0, 1, 2: Panorama output zoom detail: low, medium, high
        private int _ImageSizeIdx = 0;                              // Image size index for user selecting

        /// <summary>
        /// Only the components container, which owns the tooltip, is disposed here; the child
        /// controls are disposed by the base Form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Lays out the form at fixed pixel positions and loads every visible string from the
        /// form's resources. The output type, image size and button handlers are attached here, so
        /// any SelectedIndex assignment made later in the constructor already raises them.
        /// ViewsList is configured here but not created, so it must exist before this runs.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources
                = new System.ComponentModel.ComponentResourceManager(typeof(OnlineRenderDialog));
            this.components = new System.ComponentModel.Container();
            this.labelPromption = new RaaSLabel();
            this.label1 = new RaaSLabel();
            this.label2 = new RaaSLabel();
            this.labelImageSize = new RaaSLabel();
            this.RenderQualityList = new System.Windows.Forms.ComboBox();
            this.ImageSizeList = new System.Windows.Forms.ComboBox();
            this.labelFileFormat = new RaaSLabel();
            this.FileFormatList = new System.Windows.Forms.ComboBox();
            this.NotifyCheckBox = new RaaSCheckBox();
            this.OutputTypeList = new System.Windows.Forms.ComboBox();
            this.label5 = new RaaSLabel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.StartRenderingButton = new RaaSButton();
            this.RenderCancelButton = new RaaSButton();
            this.RenderHelpButton = new RaaSButton();
            this.labelSep = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelPromption
            // 
            this.labelPromption.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelPromption.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))));
            this.labelPromption.Location = new System.Drawing.Point(15, 15);
            this.labelPromption.Name = "labelPromption";
            this.labelPromption.Size = new System.Drawing.Size(480, 38);
            this.labelPromption.TabIndex = 0;
            this.labelPromption.Text = resources.GetString("labelPromption.Text");
            // 
            // label1
            // 
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(42)))), ((int)(((byte)(42)))), ((int)(((byte)(42)))));
            this.label1.Location = new System.Drawing.Point(16, 58);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(122, 15);
            this.label1.TabIndex = 11;
            this.label1.Text = resources.GetString("label1.Text");
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(42)))), ((int)(((byte)(42)))), ((int)(((byte)(42)))));
            this.label2.Location = new System.Drawing.Point(16, 120);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(122, 15);
            this.label2.TabIndex = 13;
            this.label2.Text = resources.GetString("label2.Text");
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelImageSize
            // 
            this.labelImageSize.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(42)))), ((int)(((byte)(42)))), ((int)(((byte)(42)))));
            this.labelImageSize.Location = new System.Drawing.Point(16, 151);
            this.labelImageSize.Name = "labelImageSize";
            this.labelImageSize.Size = new System.Drawing.Size(122, 15);
            this.labelImageSize.TabIndex = 14;
            this.labelImageSize.Text = resources.GetString("labelImageSize.Text");
            this.labelImageSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ViewsList
            // 
            this.ViewsList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ViewsList.FormattingEnabled = true;
            this.ViewsList.Location = new System.Drawing.Point(153, 54);
            this.ViewsList.Name = "ViewsList";
            this.ViewsList.Size = new System.Drawing.Size(256, 23);
            this.ViewsList.TabIndex = 1;
            this.toolTip1.SetToolTip(this.ViewsList, resources.GetString("tooltip.Text"));
            // 
            // RenderQualityList
            // 
            this.RenderQualityList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.RenderQualityList.FormattingEnabled = true;
            this.RenderQualityList.Location = new System.Drawing.Point(153, 116);
            this.RenderQualityList.Name = "RenderQualityList";
            this.RenderQualityList.Size = new System.Drawing.Size(256, 23);
            this.RenderQualityList.TabIndex = 3;
            // 
            // ImageSizeList
            // 
            this.ImageSizeList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ImageSizeList.FormattingEnabled = true;
            this.ImageSizeList.Location = new System.Drawing.Point(153, 147);
            this.ImageSizeList.Name = "ImageSizeList";
            this.ImageSizeList.Size = new System.Drawing.Size(256, 23);
            this.ImageSizeList.TabIndex = 4;
            this.ImageSizeList.SelectedIndexChanged += new System.EventHandler(this.ImageSizeList_SelectedIndexChanged);
            // 
            // labelFileFormat
            // 
            this.labelFileFormat.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(42)))), ((int)(((byte)(42)))), ((int)(((byte)(42)))));
            this.labelFileFormat.Location = new System.Drawing.Point(16, 182);
            this.labelFileFormat.Name = "labelFileFormat";
            this.labelFileFormat.Size = new System.Drawing.Size(122, 15);
            this.labelFileFormat.TabIndex = 15;
            this.labelFileFormat.Text = resources.GetString("labelFileFormat.Text");
            this.labelFileFormat.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // FileFormatList
            // 
            this.FileFormatList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FileFormatList.FormattingEnabled = true;
            this.FileFormatList.Location = new System.Drawing.Point(153, 178);
            this.FileFormatList.Name = "FileFormatList";
            this.FileFormatList.Size = new System.Drawing.Size(256, 23);
            this.FileFormatList.TabIndex = 5;
            // 
            // NotifyCheckBox
            // 
            this.NotifyCheckBox.Location = new System.Drawing.Point(153, 212);
            this.NotifyCheckBox.Name = "NotifyCheckBox";
            this.NotifyCheckBox.Size = new System.Drawing.Size(315, 20);
            this.NotifyCheckBox.TabIndex = 6;
            this.NotifyCheckBox.Text = resources.GetString("NotifyCheckBox.Text");
            this.NotifyCheckBox.UseVisualStyleBackColor = true;
            // 
            // OutputTypeList
            // 
            this.OutputTypeList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.OutputTypeList.FormattingEnabled = true;
            this.OutputTypeList.Location = new System.Drawing.Point(153, 85);
            this.OutputTypeList.Name = "OutputTypeList";
            this.OutputTypeList.Size = new System.Drawing.Size(256, 23);
            this.OutputTypeList.TabIndex = 2;
            this.OutputTypeList.SelectedIndexChanged += new System.EventHandler(this.OutputTypeList_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(42)))), ((int)(((byte)(42)))), ((int)(((byte)(42)))));
            this.label5.Location = new System.Drawing.Point(16, 89);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(122, 15);
            this.label5.TabIndex = 12;
            this.label5.Text = resources.GetString("label5.Text");
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // StartRenderingButton
            // 
            this.StartRenderingButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(42)))), ((int)(((byte)(42)))));
            this.StartRenderingButton.Location = new System.Drawing.Point(256, 15);
            this.StartRenderingButton.Name = "StartRenderingButton";
            this.StartRenderingButton.Size = new System.Drawing.Size(128, 27);
            this.StartRenderingButton.TabIndex = 8;
            this.StartRenderingButton.Text = resources.GetString("StartRenderingButton.Text");
            this.StartRenderingButton.UseVisualStyleBackColor = true;
            this.StartRenderingButton.Click += new System.EventHandler(this.StartRenderingButton_Click);
            // 
            // RenderCancelButton
            // 
            this.RenderCancelButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(42)))), ((int)(((byte)(42)))));
            this.RenderCancelButton.Location = new System.Drawing.Point(394, 15);
            this.RenderCancelButton.Name = "RenderCancelButton";
            this.RenderCancelButton.Size = new System.Drawing.Size(84, 27);
            this.RenderCancelButton.TabIndex = 9;
            this.RenderCancelButton.Text = resources.GetString("RenderCancelButton.Text");
            this.RenderCancelButton.UseVisualStyleBackColor = true;
            this.RenderCancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // RenderHelpButton
            // 
            this.RenderHelpButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(42)))), ((int)(((byte)(42)))));
            this.RenderHelpButton.Location = new System.Drawing.Point(15, 15);
            this.RenderHelpButton.Name = "RenderHelpButton";
            this.RenderHelpButton.Size = new System.Drawing.Size(73, 27);
            this.RenderHelpButton.TabIndex = 7;
            this.RenderHelpButton.Text = resources.GetString("RenderHelpButton.Text");
            this.RenderHelpButton.UseVisualStyleBackColor = true;
            this.RenderHelpButton.Click += new System.EventHandler(this.HelpButton_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.panel1.Controls.Add(this.RenderHelpButton);
            this.panel1.Controls.Add(this.RenderCancelButton);
            this.panel1.Controls.Add(this.StartRenderingButton);
            this.panel1.Location = new System.Drawing.Point(0, 259);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(500, 57);
            this.panel1.TabIndex = 16;
            // 
            // labelSep
            // 
            this.labelSep.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelSep.Location = new System.Drawing.Point(0, 257);
            this.labelSep.Name = "labelSep";
            this.labelSep.Size = new System.Drawing.Size(500, 2);
            this.labelSep.TabIndex = 17;
            // 
            // OnlineRenderDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(494, 316);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.OutputTypeList);
            this.Controls.Add(this.NotifyCheckBox);
            this.Controls.Add(this.FileFormatList);
            this.Controls.Add(this.labelFileFormat);
            this.Controls.Add(this.ImageSizeList);
            this.Controls.Add(this.RenderQualityList);
            this.Controls.Add(this.labelImageSize);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labelPromption);
            this.Controls.Add(this.ViewsList);
            this.Controls.Add(this.labelSep);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Name = "OnlineRenderDialog";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = resources.GetString("$this.Text");
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="setting">input rendering setting.</param>
        internal OnlineRenderDialog(ref RenderSetting setting, string rtActive3DView)
        {
            // Must come before InitializeComponent, which sets properties on ViewsList and would
            // throw on a null field.
            ViewsList = new CheckListPopupComboBox(setting.ViewsList.Count);
            InitializeComponent();
            _RenderSetting = setting;
            _Active3DView = rtActive3DView;

            PopulateViewList();
            PopulateOutputType();
            // A remembered output index beyond the two entries falls back to still image.
            // Assigning it raises OutputTypeList_SelectedIndexChanged, which already refreshes the
            // size controls once.
            if (SelectionStatus.OutputTypeIdx < OutputTypeList.Items.Count)
                OutputTypeList.SelectedIndex = SelectionStatus.OutputTypeIdx;
            else
                OutputTypeList.SelectedIndex = 0;
            _SelectPanorama = OutputTypeList.SelectedIndex != 0;

            PopulateRenderQualityList();
            RenderQualityList.SelectedIndex = SelectionStatus.ImageQualityIdx;

            // Refills the size list for the current view selection even in panorama mode, where
            // the earlier refresh has already disabled the list.
            PopulateImageSizeList();
            // _ImageSizeIdx is set here as well, so that UpdateImageSize can restore it after
            // repopulating: with panorama remembered, ImageSizeList_SelectedIndexChanged stores
            // the index in _ZoomDetailIdx.
            ImageSizeList.SelectedIndex = _ImageSizeIdx = SelectionStatus.ImageSizeIdx;

            PopulateFileFormatList();
            FileFormatList.SelectedIndex = SelectionStatus.FileFormatIdx;

            NotifyCheckBox.Checked = SelectionStatus.NotifyUser;

            ViewsList.ComboBoxDropDownClosed += ViewsList_DropDownClosed;
        }

        /// <summary>
        /// To guide user to use online rendering service.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HelpButton_Click(object sender, System.EventArgs e)
        {
            // The help address is built from the configured site URL and the current language
            // code, then opened with the shell's default handler.
            string helpUrl = string.Format("{0}/redirect.aspx?id=rvthelp&lang={1}", Config.WebSiteUrl, Config.GetLanguage());
            Process.Start(helpUrl);
        }

        /// <summary>
        /// Views list dropdown closed event.
        /// If users select multiple views, the output type is switched back to still image.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ViewsList_DropDownClosed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // Several checked views force still image output, and changing from panorama raises
            // the output type handler; with one or no views checked, the current output type is
            // kept.
            if (ViewsList.CheckedItemsCount > 1)
                OutputTypeList.SelectedIndex = 0;
            else
                OutputTypeList.SelectedIndex = OutputTypeList.SelectedIndex;

            // Runs in every case because the size entries depend on how many views are checked:
            // multi-view entries show one bound, while single-view entries show width and height.
            UpdateImageSize();
        }

        /// <summary>
        /// To update image size control based on ouput type.
        /// </summary>
        private void UpdateImageSize()
        {
            // Recomputed here so callers need not set the flag first; index 0 is still image and
            // any other index is panorama.
            _SelectPanorama = OutputTypeList.SelectedIndex != 0;

            // Panorama disables quality, size and format and leaves the size list's contents as
            // they are; on Start the quality is replaced and the size index is not saved.
            if (_SelectPanorama)
            {
                label2.Enabled = false;
                RenderQualityList.Enabled = false;
                labelImageSize.Enabled = false;
                ImageSizeList.Enabled = false;
                labelFileFormat.Enabled = false;
                FileFormatList.Enabled = false;
            }
            else
            {
                labelImageSize.Text = Resources.STR_TEXT_IMAGESIZE;
                // Repopulating recomputes the entries for the current views, and the remembered
                // still index is selected again, so after switching back from panorama the earlier
                // size reappears.
                PopulateImageSizeList();
                ImageSizeList.SelectedIndex = _ImageSizeIdx;
                label2.Enabled = true;
                RenderQualityList.Enabled = true;
                labelImageSize.Enabled = true;
                ImageSizeList.Enabled = true;
                labelFileFormat.Enabled = true;
                FileFormatList.Enabled = true;
            }
        }

        /// <summary>
        /// Output type changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OutputTypeList_SelectedIndexChanged(object sender, EventArgs e)
        {
            _SelectPanorama = OutputTypeList.SelectedIndex != 0;
            // When panorama is chosen while several views are checked, the view picker's
            // CheckDefaultItemFromCheckedSet runs before the refresh. This pairs with the
            // drop-down handler, which forces still output when several views are checked.
            if (_SelectPanorama && ViewsList.CheckedItemsCount > 1)
            {
                ViewsList.CheckDefaultItemFromCheckedSet();
            }

            UpdateImageSize();
        }

        /// <summary>
        /// clicked on START RENDERING! Assemble rendering settings and poplulate _RenderSetting.
        /// </summary>
        /// <param name="sender">sender of this event</param>
        /// <param name="e">event arguments</param>
        private void StartRenderingButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                List<int> selectedViewIds = new List<int>();                                // selected view ids
                List<bool> selectedViewProperties = new List<bool>();                       // if the selected view is solar study
                ViewsList.GetSelectedItemIdsProperties(ref selectedViewIds, ref selectedViewProperties);
                _RenderSetting.SelectedViewIds = selectedViewIds;
                _RenderSetting.SelectedViewProperties = selectedViewProperties;

                // These casts map list positions straight to enum values, so the entry order in
                // PopulateRenderQualityList and PopulateFileFormatList must match those enums.
                _RenderSetting.CurrentImgQuality = (RenderSetting.ImgQuality)RenderQualityList.SelectedIndex;
                _RenderSetting.CurrentImgFormat = (RenderSetting.ImgFileFormat)FileFormatList.SelectedIndex;
                _RenderSetting.NotifyUserByMail = NotifyCheckBox.Checked;
                _RenderSetting.IsPanoramaType = _SelectPanorama;
                // Panorama replaces the quality picked above with Standard and fixes zoom detail
                // at 0; the setting's image size index is left as it was.
                if (_SelectPanorama)
                {
                    _RenderSetting.ZoomDetail = 0;
                    _RenderSetting.CurrentImgQuality = RenderSetting.ImgQuality.Standard;
                }
                else
                {
                    _RenderSetting.CurrentImageSizeIndex = ImageSizeList.SelectedIndex;
                }

                SelectionStatus.ImageQualityIdx = RenderQualityList.SelectedIndex;
                SelectionStatus.FileFormatIdx = FileFormatList.SelectedIndex;
                SelectionStatus.NotifyUser = NotifyCheckBox.Checked;
                // Only a still render updates the remembered size, so the next dialog restores the
                // last still size even after a panorama run.
                if (_SelectPanorama)
                {
                    SelectionStatus.ZoomDetailIdx = 0;
                }
                else
                {
                    SelectionStatus.ImageSizeIdx = ImageSizeList.SelectedIndex;
                }
                SelectionStatus.OutputTypeIdx = OutputTypeList.SelectedIndex;

                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception)
            {
                // No, unlike the Cancel result, tells the caller the settings could not be
                // assembled; any fields written before the failure stay in _RenderSetting.
                DialogResult = DialogResult.No;
                Close();
            }
        }

        /// <summary>
        /// cancel.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arguments</param>
        private void CancelButton_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// populate the available views from _RenderSetting to ViewsList.
        /// </summary>
        private void PopulateViewList()
        {
            bool setChecked = false;
            int defItemId = 0;
            // Sorts the caller's list in place, so both the indexes below and the settings object
            // follow the sorted order.
            _RenderSetting.ViewsList.Sort();

            CheckedListBoxItem[] viewItemList = new CheckedListBoxItem[_RenderSetting.ViewsList.Count];
            for (int i = 0; i < _RenderSetting.ViewsList.Count; i++)
            {
                string viewName = _RenderSetting.ViewsList[i].ViewName;
                int viewId = _RenderSetting.ViewsList[i].ViewId;
                bool isSolarStudy = _RenderSetting.ViewsList[i].IsSolarStudy;
                viewItemList[i] = new CheckedListBoxItem(viewName, viewId, isSolarStudy);

                // The active view is matched by name; if several views share that name, the last
                // one wins.
                if (viewName == _Active3DView)
                {
                    setChecked = true;
                    defItemId = i;
                }
            }

            // The summary entry's label is the resource text followed by the view count in
            // parentheses, for example " (3)" appended for three views. This entry takes index 0,
            // which shifts each view to index i + 1.
            ViewsList.AddItems(
                viewItemList,
                Resources.STR_RENDERVIEW_ALL + " (" + _RenderSetting.ViewsList.Count + ")");

            // set selected
            if (viewItemList.Length > 1)
            {
                // Example: sorted views A, B, C with B active give defItemId 1, so index 2 is
                // checked.
                if (_Active3DView != null && setChecked)
                {
                    // add one because of "All" item
                    ViewsList.SetItemChecked(defItemId + 1);
                }
                else
                {
                    // With no active-view match, index 1, the first view after sorting, is
                    // checked.
                    ViewsList.SetItemChecked(1);
                }
            }
            else
            {
                if (viewItemList.Length == 1)
                {
                    // With exactly one view index 0 is checked; with no views nothing is checked.
                    ViewsList.SetItemChecked(0);
                }
            }
        }


        private void PopulateOutputType()
        {
            OutputTypeList.Items.Add(Resources.STR_RENDER_OUTPUT_STILL);
            OutputTypeList.Items.Add(Resources.STR_RENDER_OUTPUT_PANO);
        }
        private void PopulateRenderQualityList()
        {
            RenderQualityList.Items.AddRange(new object[] {
                Resources.STR_RENDERQUALITY_DRAFT,
                Resources.STR_RENDERQUALITY_STANDARD,
                Resources.STR_RENDERQUALITY_HIGH,
                Resources.STR_RENDERQUALITY_BEST});
        }
        private void PopulateImageSizeList()
        {
            ImageSizeList.Items.Clear();
            string[] imgSize;

            // deal with multi views
            if (ViewsList.CheckedItemsCount > 1)
            {
                // Several views can differ in shape, so each entry shows only its bound: 500,
                // 1000, 1500 or 2000.
                imgSize = new string[] {
                    string.Format(Resources.STR_IMAGESIZE_SMALL_1P,   500),
                    string.Format(Resources.STR_IMAGESIZE_MED_1P,   1000),
                    string.Format(Resources.STR_IMAGESIZE_LARGE_1P, 1500),
                    string.Format(Resources.STR_IMAGESIZE_MAX_1P,   2000)
                };
                ImageSizeList.Items.AddRange(imgSize);
                EnableRendering(true);
                return;
            }

            // get active view id here to calculate whether the render image size is over bound.
            int viewId = ViewsList.SingleCheckedItemId;
            int width = 0;
            int height = 0;
            // If the checked view's size cannot be found, width is forced to 0. That disables
            // Start below, while the entries still show whatever FormatWHWithBound returns for
            // that size.
            bool getSize = this._RenderSetting.getWidthHeightWithViewID(viewId, out width, out height);
            if (!getSize)
            {
                width = 0;
            }

            int widthBound = width;
            int heightBound = height;
            // Each call overwrites both out values for the next bound. The four entries keep the
            // same small-to-max order as the multi-view list, so a saved size index means the same
            // tier in both.
            RenderSetting.FormatWHWithBound(width, height, 500, out widthBound, out heightBound);
            string smallSize = string.Format(Resources.STR_IMAGESIZE_SMALL_2P, widthBound, heightBound);
            RenderSetting.FormatWHWithBound(width, height, 1000, out widthBound, out heightBound);
            string mediumSize = string.Format(Resources.STR_IMAGESIZE_MED_2P, widthBound, heightBound);
            RenderSetting.FormatWHWithBound(width, height, 1500, out widthBound, out heightBound);
            string largeSize = string.Format(Resources.STR_IMAGESIZE_LARGE_2P, widthBound, heightBound);
            RenderSetting.FormatWHWithBound(width, height, 2000, out widthBound, out heightBound);
            string maxSize = string.Format(Resources.STR_IMAGESIZE_MAX_2P, widthBound, heightBound);

            imgSize = new string[] { smallSize, mediumSize, largeSize, maxSize };
            ImageSizeList.Items.AddRange(imgSize);

            // Start is enabled only when the single view has a positive width and height. The
            // multi-view branch enables it before returning.
            StartRenderingButton.Enabled = (width > 0 && height > 0);
        }
        private void PopulateZoomDetail()
        {
            ImageSizeList.Items.Clear();
            ImageSizeList.Items.AddRange(new object[] {
                Resources.STR_RENDER_PANO_LOW,
                Resources.STR_RENDER_PANO_MEDIUM,
                Resources.STR_RENDER_PANO_HIGH});
        }
        private void PopulateFileFormatList()
        {
            // Cleared first so repeated calls do not duplicate the entries.
            FileFormatList.Items.Clear();
            FileFormatList.Items.AddRange(new object[] {
                Resources.STR_FILEFORMAT_PNG,
                Resources.STR_FILEFORMAT_JPEG,
                Resources.STR_FILEFORMAT_TIFF});
        }

        /// <summary>
        /// Used by the multi-view branch; the single-view branch sets the button directly from the
        /// view size.
        /// </summary>
        private void EnableRendering(bool enable)
        {
            StartRenderingButton.Enabled = enable;
        }

        private void ImageSizeList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The one list holds either sizes or zoom details depending on the mode, so the pick
            // goes to the field for the current mode; UpdateImageSize restores _ImageSizeIdx when
            // still output returns.
            if (_SelectPanorama)
            {
                _ZoomDetailIdx = ImageSizeList.SelectedIndex;
            }
            else
            {
                _ImageSizeIdx = ImageSizeList.SelectedIndex;
            }
        }
    }
}
