/*
 * Runs a modal dialog that edits the header and footer of a PrintablePageSettings object: the logo
 * image and its path, the title, the small text, the print date flag, the left footer text and the
 * page number flag. The caller assigns PageSettings, which also takes a snapshot clone, before
 * showing the form. Load copies the live settings into the controls. OK writes the controls back
 * into the live object and runs an update command through the active project's command manager,
 * while any close with a Cancel result copies the snapshot back instead. The header and footer
 * fonts only drive two read-only preview boxes and are not written to the settings.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using Janus.Windows.GridEX.EditControls;
using Janus.Windows.EditControls;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Common.Commands;
using Siemens.Automation.PMC.Base.DOM.Tasks;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.Dialogs
{
    /// <summary>
    /// Summary description for PageSetup.
    /// </summary>
    public class PageSetup : Form
    {
        /// <summary>
        /// Both fonts start null, so the read-only preview boxes stay blank until a font is
        /// assigned through the matching property.
        /// </summary>
        private Font mHeaderFont = null;
        private Font mFooterFont = null;

        PrintablePageSettings pageSettings = null;

        /// <summary>
        /// PageSettings set or get
        /// </summary>
        public PrintablePageSettings PageSettings
        {
            get { return pageSettings; }
            // Setting this takes a snapshot clone that Cancel restores from and that the update
            // command receives as the prior state. It must be set before the dialog loads, and
            // never to null, since PMCClone is then called on a null reference.
            set { pageSettings = value;  clonedPageSettings = pageSettings.PMCClone() as PrintablePageSettings; }
        }

        /// <summary>
        /// Snapshot of the settings as they were when PageSettings was assigned, shared by the
        /// Cancel rollback and the update command.
        /// </summary>
        PrintablePageSettings clonedPageSettings = null;

        /// <summary>
        /// Folder of the stored logo path, used as the starting folder of the logo file dialog; it
        /// stays null if it was never derived.
        /// </summary>
        private string openPath;

        /// <summary>
        /// HeaderFont set or get
        /// </summary>
        public Font HeaderFont
        {
            get { return mHeaderFont; }

            set
            {
                // A null current font always accepts the new value. An equal font skips the edit
                // box refresh. The new value must not be null, because ChangeEditBox reads its
                // size and family.
                if (mHeaderFont == null || !mHeaderFont.Equals(value))
                {
                    mHeaderFont = value;

                    ChangeEditBox(txtHeader, mHeaderFont);
                }
            }
        }

        /// <summary>
        /// FooterFont set or get
        /// </summary>
        public Font FooterFont
        {
            get { return mFooterFont; }

            set
            {
                if (mFooterFont == null || !mFooterFont.Equals(value))
                {
                    mFooterFont = value;

                    ChangeEditBox(txtFooter, FooterFont);
                }
            }
        }

        /// <summary>
        /// OnLoad method
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            // base.OnLoad raises Load, so PopulateAllFields has already filled the controls before
            // the form is registered for visual styling.
            base.OnLoad(e);
            // Visual style registration happens only when a workbench view exists.
            if (WorkbenchSingleton.Instance.WorkbenchView != null)
            { WorkbenchSingleton.Instance.WorkbenchView.visualStyleManager.AddControl(this, true);}
        }

        /// <summary>
        /// Change EditBox method
        /// </summary>
        /// <param name="editBox"></param>
        /// <param name="font"></param>
        private void ChangeEditBox(EditBox editBox, Font font)
        {
            // 1. display point size and font name
            editBox.Text = String.Format("{0} pt. {1}", font.Size, font.FontFamily.Name);

            // 2. display text in new style
            Font newFont = new Font(font.FontFamily, editBox.Font.Size, font.Style);
            // The box keeps its own size and takes only the family and style. For example, a 14 pt
            // bold Arial pick shows "14 pt. Arial" in bold Arial at the box's own size. The number
            // follows the current culture, so 10.5 pt shows as "10,5" under a comma-decimal
            // culture.
            editBox.Font = newFont;
        }

        /// <summary>
        /// Logo path picked or loaded in this dialog. An empty value tells StoreAllFields there is
        /// no path to write.
        /// </summary>
        string imageFile = string.Empty;

        /// <summary>
        /// Constructor
        /// </summary>
        internal PageSetup()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Child components are released only on an explicit dispose, not from the finalizer
            // path.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void btnHeader_Click(object sender, EventArgs e)
        {
            // One font dialog serves both header and footer. It is preloaded with the current font
            // so it opens on that choice.
            fontDialog1.Font = HeaderFont;

            // Only an OK result applies the pick. Cancelling the font dialog leaves the current
            // font and its preview untouched.
            if (fontDialog1.ShowDialog() == DialogResult.OK)
            {
                // Assigning through the property rather than the field is what refreshes the
                // header preview box.
                HeaderFont = fontDialog1.Font;
            }
        }

        private void btnFooter_Click(object sender, EventArgs e)
        {
            // Same shared font dialog, preloaded here with the footer font.
            fontDialog1.Font = FooterFont;

            if (fontDialog1.ShowDialog() == DialogResult.OK)
            {
                FooterFont = fontDialog1.Font;
            }
        }

        private void PageSetup_Load(object sender, EventArgs e)
        {
            // Fields are filled on Load, so PageSettings has to be assigned before the form is
            // shown.
            PopulateAllFields();
        }

        /// <summary>
        /// The settings are written before DialogResult is set. Setting it closes the modal form,
        /// and FormClosed then sees OK and skips the rollback.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            this.StoreAllFields();
            this.DialogResult = DialogResult.OK;
        }

        private void PageSetup_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            if (DialogResult == DialogResult.Cancel)
            {
                // Escape, both buttons whose result is Cancel and the title-bar close all end
                // here. The snapshot is copied back into the live object so that it matches its
                // state before the dialog opened.
                this.PageSettings.UpdateFrom(clonedPageSettings);
            }
        }

        private void btnLogoSelect_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            // The first filter lists the common image types, and the second allows any file, whose
            // content is still decoded below.
            ofd.Filter = @"Image File (*.gif,*.jpg,*.jpeg,*.bmp,*.png)|*.gif;*.jpg;*.jpeg;*.bmp;*.png|All Files (*.*)|*.*";
            ofd.FilterIndex = 1;
            ofd.InitialDirectory = openPath;
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // The file is opened read-only, and the using blocks dispose both the stream
                    // and the decoded image.
                    using (FileStream fs = new FileStream(ofd.FileName, FileMode.Open, FileAccess.Read))
                    using (Image img = Image.FromStream(fs))
                    {
                    // GDI+ needs the source stream for the lifetime of an image made with
                    // FromStream. Copying it into a new Bitmap lets the preview outlive the
                    // disposed stream and image.
                    LogoPreview.Image = new Bitmap(img);
                    // The path is recorded only after the image loads, so a failed load keeps the
                    // previous logo path.
                    this.imageFile = ofd.FileName;
                    fs.Close();
                    }
                }
                catch (Exception ex)
                {
                    // A failure while opening or decoding shows the full exception text and leaves
                    // the preview and path unchanged.
                    MessageBox.Show(ex.ToString());
                }
            }
        }

        /// <summary>
        /// Clearing changes only the dialog's own state. The settings object is untouched until OK
        /// runs StoreAllFields.
        /// </summary>
        private void btnLogoClear_Click(object sender, EventArgs e)
        {
            this.LogoPreview.Image = null;
            this.imageFile = string.Empty;
        }


        /// <summary>
        /// Loads all fields to the dialog
        /// </summary>
        public void PopulateAllFields()
        {
            // With no settings assigned, the controls keep their designer defaults.
            if (PageSettings != null)
            {
                // imageFile is assigned before the folder is derived, so it keeps the stored path
                // even if GetDirectoryName throws. Any such exception is swallowed and openPath
                // keeps its previous value.
                try
                { imageFile = PageSettings.HeaderLogoFilePath; openPath = System.IO.Path.GetDirectoryName(imageFile); }
                catch { }
                // The preview shows the logo object held by the settings. It is not reloaded from
                // the stored path.
                LogoPreview.Image = PageSettings.HeaderLogo;
                txtCenterHeader.Text = PageSettings.HeaderTitle;
                txtRightHeader.Text = PageSettings.HeaderSmallText;
                cbPrintDate.Checked = PageSettings.DoPrintDate;
                txtLeftFooter.Text = PageSettings.FooterTextLeft;
                cbPrnPageNr.Checked = PageSettings.DoPrintPageNumbers;
            }
        }
        /// <summary>
        /// Stores all fields from the dialog to the page settings
        /// </summary>
        public void StoreAllFields()
        {
            // With no settings assigned, nothing is stored and no command runs.
            if (PageSettings != null)
            {
                // An empty path leaves the stored logo path as it was, so clearing the logo alone
                // does not change it.
                if (imageFile != string.Empty)
                    PageSettings.HeaderLogoFilePath = imageFile;

                PageSettings.HeaderTitle = txtCenterHeader.Text;
                PageSettings.HeaderSmallText = txtRightHeader.Text;
                PageSettings.DoPrintDate = cbPrintDate.Checked;
                PageSettings.FooterTextLeft = txtLeftFooter.Text;
                PageSettings.DoPrintPageNumbers = cbPrnPageNr.Checked;
                // Unlike OnLoad, this does not check the workbench view for null, so this path
                // needs a workbench view with an active project container.
                var m = WorkbenchSingleton.Instance.WorkbenchView;

                // The live settings are already written by this point. The command gets them
                // together with the snapshot, so undo can return to the state before the dialog.
                var cmd = new CmdUpdatePrintablePageSettings(PageSettings, this.clonedPageSettings, null);
                // The command runs through the active project's command manager, which receives
                // both the updated live object and the snapshot.
                m.ActiveProjectContainer.Project.CommandManager.ExecuteCommand(cmd);
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Holds designer components and is disposed in Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.FontDialog fontDialog1;
        /// <summary>
        /// Registered as the form's CancelButton, so Escape ends with a Cancel result and triggers
        /// the rollback in FormClosed.
        /// </summary>
        internal Janus.Windows.EditControls.UIButton btnCancel;
        /// <summary>
        /// Registered as the form's AcceptButton. Its designer result is OK, and its click handler
        /// stores the fields.
        /// </summary>
        internal Janus.Windows.EditControls.UIButton btnOK;
        internal Janus.Windows.EditControls.UIGroupBox grbBackground;
        internal Janus.Windows.EditControls.UIGroupBox grbHeader;
        internal Janus.Windows.GridEX.EditControls.EditBox txtCenterHeader;
        internal Janus.Windows.GridEX.EditControls.EditBox txtRightHeader;
        internal Janus.Windows.EditControls.UIButton btnHeader;
        /// <summary>
        /// Read-only box that shows the header font's size and name in that font, filled by
        /// ChangeEditBox.
        /// </summary>
        internal Janus.Windows.GridEX.EditControls.EditBox txtHeader;
        internal Janus.Windows.EditControls.UIGroupBox grbFooter;
        internal Janus.Windows.EditControls.UIButton btnFooter;
        /// <summary>
        /// Read-only counterpart of txtHeader for the footer font.
        /// </summary>
        internal Janus.Windows.GridEX.EditControls.EditBox txtFooter;
        internal Janus.Windows.GridEX.EditControls.EditBox txtLeftFooter;
        internal Janus.Windows.EditControls.UIButton btnLogoSelect;
        internal System.Windows.Forms.PictureBox LogoPreview;
        private System.Windows.Forms.Label lblLogo;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblSmallText;
        private Janus.Windows.EditControls.UICheckBox cbPrintDate;
        private System.Windows.Forms.Label lblFooter;
        private Janus.Windows.EditControls.UICheckBox cbPrnPageNr;
        /// <summary>
        /// A second button in the header group with a Cancel result and no click handler. It closes
        /// the dialog the same way Cancel does.
        /// </summary>
        internal Janus.Windows.EditControls.UIButton uiButton1;
        internal Janus.Windows.EditControls.UIButton btnLogoClear;

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageSetup));
            this.fontDialog1 = new System.Windows.Forms.FontDialog();
            this.grbBackground = new Janus.Windows.EditControls.UIGroupBox();
            this.grbHeader = new Janus.Windows.EditControls.UIGroupBox();
            this.LogoPreview = new System.Windows.Forms.PictureBox();
            this.txtRightHeader = new Janus.Windows.GridEX.EditControls.EditBox();
            this.uiButton1 = new Janus.Windows.EditControls.UIButton();
            this.txtCenterHeader = new Janus.Windows.GridEX.EditControls.EditBox();
            this.cbPrintDate = new Janus.Windows.EditControls.UICheckBox();
            this.btnLogoClear = new Janus.Windows.EditControls.UIButton();
            this.btnLogoSelect = new Janus.Windows.EditControls.UIButton();
            this.btnHeader = new Janus.Windows.EditControls.UIButton();
            this.txtHeader = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblSmallText = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblLogo = new System.Windows.Forms.Label();
            this.grbFooter = new Janus.Windows.EditControls.UIGroupBox();
            this.txtLeftFooter = new Janus.Windows.GridEX.EditControls.EditBox();
            this.cbPrnPageNr = new Janus.Windows.EditControls.UICheckBox();
            this.btnFooter = new Janus.Windows.EditControls.UIButton();
            this.txtFooter = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblFooter = new System.Windows.Forms.Label();
            this.btnCancel = new Janus.Windows.EditControls.UIButton();
            this.btnOK = new Janus.Windows.EditControls.UIButton();
            ((System.ComponentModel.ISupportInitialize)(this.grbBackground)).BeginInit();
            this.grbBackground.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grbHeader)).BeginInit();
            this.grbHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LogoPreview)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grbFooter)).BeginInit();
            this.grbFooter.SuspendLayout();
            this.SuspendLayout();
            // 
            // grbBackground
            // 
            this.grbBackground.AccessibleDescription = null;
            this.grbBackground.AccessibleName = null;
            resources.ApplyResources(this.grbBackground, "grbBackground");
            this.grbBackground.BackgroundImage = null;
            this.grbBackground.BackgroundStyle = Janus.Windows.EditControls.BackgroundStyle.Panel;
            this.grbBackground.Controls.Add(this.grbHeader);
            this.grbBackground.Controls.Add(this.grbFooter);
            this.grbBackground.Controls.Add(this.btnCancel);
            this.grbBackground.Controls.Add(this.btnOK);
            this.grbBackground.Font = null;
            this.grbBackground.FrameStyle = Janus.Windows.EditControls.FrameStyle.None;
            this.grbBackground.Icon = null;
            this.grbBackground.Image = null;
            this.grbBackground.Name = "grbBackground";
            this.grbBackground.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // grbHeader
            // 
            this.grbHeader.AccessibleDescription = null;
            this.grbHeader.AccessibleName = null;
            resources.ApplyResources(this.grbHeader, "grbHeader");
            this.grbHeader.BackColor = System.Drawing.Color.Transparent;
            this.grbHeader.BackgroundImage = null;
            this.grbHeader.Controls.Add(this.LogoPreview);
            this.grbHeader.Controls.Add(this.txtRightHeader);
            this.grbHeader.Controls.Add(this.uiButton1);
            this.grbHeader.Controls.Add(this.txtCenterHeader);
            this.grbHeader.Controls.Add(this.cbPrintDate);
            this.grbHeader.Controls.Add(this.btnLogoClear);
            this.grbHeader.Controls.Add(this.btnLogoSelect);
            this.grbHeader.Controls.Add(this.btnHeader);
            this.grbHeader.Controls.Add(this.txtHeader);
            this.grbHeader.Controls.Add(this.lblSmallText);
            this.grbHeader.Controls.Add(this.lblTitle);
            this.grbHeader.Controls.Add(this.lblLogo);
            this.grbHeader.Font = null;
            this.grbHeader.Icon = null;
            this.grbHeader.Image = null;
            this.grbHeader.Name = "grbHeader";
            this.grbHeader.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // LogoPreview
            // 
            this.LogoPreview.AccessibleDescription = null;
            this.LogoPreview.AccessibleName = null;
            resources.ApplyResources(this.LogoPreview, "LogoPreview");
            this.LogoPreview.BackColor = System.Drawing.Color.White;
            this.LogoPreview.BackgroundImage = null;
            this.LogoPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LogoPreview.Font = null;
            this.LogoPreview.ImageLocation = null;
            this.LogoPreview.Name = "LogoPreview";
            this.LogoPreview.TabStop = false;
            // 
            // txtRightHeader
            // 
            this.txtRightHeader.AccessibleDescription = null;
            this.txtRightHeader.AccessibleName = null;
            resources.ApplyResources(this.txtRightHeader, "txtRightHeader");
            this.txtRightHeader.BackgroundImage = null;
            this.txtRightHeader.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.txtRightHeader.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Regular;
            this.txtRightHeader.Font = null;
            this.txtRightHeader.Image = null;
            this.txtRightHeader.Multiline = true;
            this.txtRightHeader.Name = "txtRightHeader";
            this.txtRightHeader.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            this.txtRightHeader.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // uiButton1
            // 
            this.uiButton1.AccessibleDescription = null;
            this.uiButton1.AccessibleName = null;
            resources.ApplyResources(this.uiButton1, "uiButton1");
            this.uiButton1.BackgroundImage = null;
            this.uiButton1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.uiButton1.Font = null;
            this.uiButton1.Name = "uiButton1";
            this.uiButton1.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // txtCenterHeader
            // 
            this.txtCenterHeader.AccessibleDescription = null;
            this.txtCenterHeader.AccessibleName = null;
            resources.ApplyResources(this.txtCenterHeader, "txtCenterHeader");
            this.txtCenterHeader.BackgroundImage = null;
            this.txtCenterHeader.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.txtCenterHeader.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Regular;
            this.txtCenterHeader.Font = null;
            this.txtCenterHeader.Image = null;
            this.txtCenterHeader.Multiline = true;
            this.txtCenterHeader.Name = "txtCenterHeader";
            this.txtCenterHeader.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            this.txtCenterHeader.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // cbPrintDate
            // 
            this.cbPrintDate.AccessibleDescription = null;
            this.cbPrintDate.AccessibleName = null;
            resources.ApplyResources(this.cbPrintDate, "cbPrintDate");
            this.cbPrintDate.BackgroundImage = null;
            this.cbPrintDate.Font = null;
            this.cbPrintDate.Icon = null;
            this.cbPrintDate.Image = null;
            this.cbPrintDate.Name = "cbPrintDate";
            // 
            // btnLogoClear
            // 
            this.btnLogoClear.AccessibleDescription = null;
            this.btnLogoClear.AccessibleName = null;
            resources.ApplyResources(this.btnLogoClear, "btnLogoClear");
            this.btnLogoClear.BackgroundImage = null;
            this.btnLogoClear.Font = null;
            this.btnLogoClear.Name = "btnLogoClear";
            this.btnLogoClear.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.btnLogoClear.Click += new System.EventHandler(this.btnLogoClear_Click);
            // 
            // btnLogoSelect
            // 
            this.btnLogoSelect.AccessibleDescription = null;
            this.btnLogoSelect.AccessibleName = null;
            resources.ApplyResources(this.btnLogoSelect, "btnLogoSelect");
            this.btnLogoSelect.BackgroundImage = null;
            this.btnLogoSelect.Font = null;
            this.btnLogoSelect.Name = "btnLogoSelect";
            this.btnLogoSelect.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.btnLogoSelect.Click += new System.EventHandler(this.btnLogoSelect_Click);
            // 
            // btnHeader
            // 
            this.btnHeader.AccessibleDescription = null;
            this.btnHeader.AccessibleName = null;
            resources.ApplyResources(this.btnHeader, "btnHeader");
            this.btnHeader.BackColor = System.Drawing.SystemColors.Control;
            this.btnHeader.BackgroundImage = null;
            this.btnHeader.Font = null;
            this.btnHeader.Name = "btnHeader";
            this.btnHeader.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.btnHeader.Click += new System.EventHandler(this.btnHeader_Click);
            // 
            // txtHeader
            // 
            this.txtHeader.AccessibleDescription = null;
            this.txtHeader.AccessibleName = null;
            resources.ApplyResources(this.txtHeader, "txtHeader");
            this.txtHeader.BackColor = System.Drawing.SystemColors.Menu;
            this.txtHeader.BackgroundImage = null;
            this.txtHeader.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.txtHeader.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Regular;
            this.txtHeader.Font = null;
            this.txtHeader.Image = null;
            this.txtHeader.Name = "txtHeader";
            this.txtHeader.ReadOnly = true;
            this.txtHeader.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            this.txtHeader.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // lblSmallText
            // 
            this.lblSmallText.AccessibleDescription = null;
            this.lblSmallText.AccessibleName = null;
            resources.ApplyResources(this.lblSmallText, "lblSmallText");
            this.lblSmallText.Font = null;
            this.lblSmallText.Name = "lblSmallText";
            // 
            // lblTitle
            // 
            this.lblTitle.AccessibleDescription = null;
            this.lblTitle.AccessibleName = null;
            resources.ApplyResources(this.lblTitle, "lblTitle");
            this.lblTitle.Font = null;
            this.lblTitle.Name = "lblTitle";
            // 
            // lblLogo
            // 
            this.lblLogo.AccessibleDescription = null;
            this.lblLogo.AccessibleName = null;
            resources.ApplyResources(this.lblLogo, "lblLogo");
            this.lblLogo.Font = null;
            this.lblLogo.Name = "lblLogo";
            // 
            // grbFooter
            // 
            this.grbFooter.AccessibleDescription = null;
            this.grbFooter.AccessibleName = null;
            resources.ApplyResources(this.grbFooter, "grbFooter");
            this.grbFooter.BackColor = System.Drawing.Color.Transparent;
            this.grbFooter.BackgroundImage = null;
            this.grbFooter.Controls.Add(this.txtLeftFooter);
            this.grbFooter.Controls.Add(this.cbPrnPageNr);
            this.grbFooter.Controls.Add(this.btnFooter);
            this.grbFooter.Controls.Add(this.txtFooter);
            this.grbFooter.Controls.Add(this.lblFooter);
            this.grbFooter.Font = null;
            this.grbFooter.Icon = null;
            this.grbFooter.Image = null;
            this.grbFooter.Name = "grbFooter";
            this.grbFooter.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // txtLeftFooter
            // 
            this.txtLeftFooter.AccessibleDescription = null;
            this.txtLeftFooter.AccessibleName = null;
            resources.ApplyResources(this.txtLeftFooter, "txtLeftFooter");
            this.txtLeftFooter.BackgroundImage = null;
            this.txtLeftFooter.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.txtLeftFooter.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Regular;
            this.txtLeftFooter.Font = null;
            this.txtLeftFooter.Image = null;
            this.txtLeftFooter.Multiline = true;
            this.txtLeftFooter.Name = "txtLeftFooter";
            this.txtLeftFooter.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            this.txtLeftFooter.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // cbPrnPageNr
            // 
            this.cbPrnPageNr.AccessibleDescription = null;
            this.cbPrnPageNr.AccessibleName = null;
            resources.ApplyResources(this.cbPrnPageNr, "cbPrnPageNr");
            this.cbPrnPageNr.BackgroundImage = null;
            this.cbPrnPageNr.Font = null;
            this.cbPrnPageNr.Icon = null;
            this.cbPrnPageNr.Image = null;
            this.cbPrnPageNr.Name = "cbPrnPageNr";
            // 
            // btnFooter
            // 
            this.btnFooter.AccessibleDescription = null;
            this.btnFooter.AccessibleName = null;
            resources.ApplyResources(this.btnFooter, "btnFooter");
            this.btnFooter.BackgroundImage = null;
            this.btnFooter.Font = null;
            this.btnFooter.Name = "btnFooter";
            this.btnFooter.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.btnFooter.Click += new System.EventHandler(this.btnFooter_Click);
            // 
            // txtFooter
            // 
            this.txtFooter.AccessibleDescription = null;
            this.txtFooter.AccessibleName = null;
            resources.ApplyResources(this.txtFooter, "txtFooter");
            this.txtFooter.BackgroundImage = null;
            this.txtFooter.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.txtFooter.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Regular;
            this.txtFooter.Font = null;
            this.txtFooter.Image = null;
            this.txtFooter.Name = "txtFooter";
            this.txtFooter.ReadOnly = true;
            this.txtFooter.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            this.txtFooter.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // lblFooter
            // 
            this.lblFooter.AccessibleDescription = null;
            this.lblFooter.AccessibleName = null;
            resources.ApplyResources(this.lblFooter, "lblFooter");
            this.lblFooter.Font = null;
            this.lblFooter.Name = "lblFooter";
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleDescription = null;
            this.btnCancel.AccessibleName = null;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.BackgroundImage = null;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = null;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // btnOK
            // 
            this.btnOK.AccessibleDescription = null;
            this.btnOK.AccessibleName = null;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.BackgroundImage = null;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Font = null;
            this.btnOK.Name = "btnOK";
            this.btnOK.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // PageSetup
            // 
            this.AcceptButton = this.btnOK;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.grbBackground);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = null;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PageSetup";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PageSetup_FormClosed);
            this.Load += new System.EventHandler(this.PageSetup_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grbBackground)).EndInit();
            this.grbBackground.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grbHeader)).EndInit();
            this.grbHeader.ResumeLayout(false);
            this.grbHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LogoPreview)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grbFooter)).EndInit();
            this.grbFooter.ResumeLayout(false);
            this.grbFooter.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
