/*
 * Shows a dialog that lists every message of the active project except a given one, each with a
 * checkbox that starts ticked when the given message's suppressed list already holds it. The
 * constructor stores the message, builds the controls, creates a three-column table and fills it,
 * and the table is then bound to the grid. Pressing OK reads the ticked grid rows back into a new
 * list, exposed by SuppressedMsgList, and sets DialogResult to OK. The dialog never writes that
 * list back to the message, so the caller must read it after OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Janus.Windows.EditControls;
using Janus.Windows.GridEX;

using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Message = Siemens.Automation.PMC.Base.DOM.Common.Entities.Message;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.Dialogs
{
    public class SuppressedMsg : Form
    {
        private IContainer components;
        protected UIGroupBox grbBackground;
        protected UIButton btnCancel;
        protected UIButton btnOK;
        protected GridEX gridEXMsgList;
        protected Label lblChooseMsg;
        protected UIButton btnHelp;

        /// <summary>
        /// One row per candidate message with the columns Selected, Name and TheObject; it is the
        /// grid's data source.
        /// </summary>
        private DataTable data;

        private Message message;


        // MainForm, used for supported languages
        protected MainForm mainForm;

        /// <summary>
        /// Stays null until OK is pressed, so a caller that reads it after Cancel gets null.
        /// </summary>
        private List<Message> suppressedMsgList;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources =
                new ComponentResourceManager(typeof(SuppressedMsg));
            GridEXLayout gridEXMsgList_DesignTimeLayout = new GridEXLayout();
            grbBackground = new Janus.Windows.EditControls.UIGroupBox();
            gridEXMsgList = new Janus.Windows.GridEX.GridEX();
            lblChooseMsg = new System.Windows.Forms.Label();
            btnHelp = new Janus.Windows.EditControls.UIButton();
            btnCancel = new Janus.Windows.EditControls.UIButton();
            btnOK = new Janus.Windows.EditControls.UIButton();
            ((ISupportInitialize)(this.grbBackground)).BeginInit();
            this.grbBackground.SuspendLayout();
            ((ISupportInitialize)(this.gridEXMsgList)).BeginInit();
            this.SuspendLayout();
            //
            // grbBackground
            //
            this.grbBackground.BackgroundStyle = Janus.Windows.EditControls.BackgroundStyle.ControlLight;
            this.grbBackground.Controls.Add(this.gridEXMsgList);
            this.grbBackground.Controls.Add(this.lblChooseMsg);
            this.grbBackground.Controls.Add(this.btnHelp);
            this.grbBackground.Controls.Add(this.btnCancel);
            this.grbBackground.Controls.Add(this.btnOK);
            resources.ApplyResources(this.grbBackground, "grbBackground");
            this.grbBackground.FrameStyle = Janus.Windows.EditControls.FrameStyle.NoFrame;
            this.grbBackground.Name = "grbBackground";
            this.grbBackground.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
            //
            // gridEXMsgList
            //
            resources.ApplyResources(this.gridEXMsgList, "gridEXMsgList");
            //
            // gridEXMsgList column-sets
            //
            resources.ApplyResources(gridEXMsgList_DesignTimeLayout, "gridEXMsgList_DesignTimeLayout");
            gridEXMsgList.DesignTimeLayout = gridEXMsgList_DesignTimeLayout;
            //
            // gridEXMsgList
            //
            gridEXMsgList.GridLines = Janus.Windows.GridEX.GridLines.Horizontal;
            gridEXMsgList.GroupByBoxVisible = false;
            gridEXMsgList.GroupIndent = 12;
            gridEXMsgList.HideSelection = Janus.Windows.GridEX.HideSelection.Highlight;
            gridEXMsgList.Indent = 12;
            gridEXMsgList.Name = "gridEXMsgList";
            gridEXMsgList.ScrollBarWidth = 17;
            gridEXMsgList.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            //
            // lblChooseMsg
            //
            this.lblChooseMsg.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblChooseMsg, "lblChooseMsg");
            this.lblChooseMsg.Name = "lblChooseMsg";
            //
            // btnHelp
            //
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.btnHelp.Click += new EventHandler(this.btnHelpFileDescription_Click);
            //
            // btnCancel
            //
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            //
            // btnOK
            //
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            //
            // SuppressedMsg
            //
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.grbBackground);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SuppressedMsg";
            this.Load += new EventHandler(this.SuppressedMsg_Load);
            ((ISupportInitialize)(this.grbBackground)).EndInit();
            this.grbBackground.ResumeLayout(false);
            ((ISupportInitialize)(this.gridEXMsgList)).EndInit();
            this.ResumeLayout(false);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // mainForm comes from the workbench singleton and may be null, in which case the
            // dialog keeps its designer styling.
            if (mainForm != null)
            {
                mainForm.visualStyleManager.AddControl(this, true);
            }
        }


        #region LifeCycle

        /// <summary>
        /// Initializes a new instance of the <see cref="SuppressedMsg"/> class.
        /// </summary>
        public SuppressedMsg(Message msg)
        {
            // The order matters: message must be set before PopulateAllFields reads it, and
            // CreateDataTable must run before AddEntry adds rows.
            message = msg;
            mainForm = WorkbenchSingleton.Instance.WorkbenchView;
            InitializeComponent();
            CreateDataTable();
            PopulateAllFields();
        }

        #endregion


        /// <summary>
        /// Write-only; the grid is not refreshed, so a new value only affects a later
        /// PopulateAllFields call.
        /// </summary>
        public Message CurrentMessage
        {
            set
            {
                message = value;
            }
        }

        /// <summary>
        /// Creates all the internal objects, such as Tables, etc.
        /// </summary>
        private void CreateDataTable()
        {
            // The column order must match the positional arguments in AddEntry.
            data = new DataTable("MsgData");
            data.Columns.Add("Selected", typeof(bool));
            data.Columns.Add("Name", typeof(string));
            // Holds the Message reference itself so StoreAllFieldsIntoObj can recover it from a
            // ticked row.
            data.Columns.Add("TheObject", typeof(System.Object));
        }

        /// <summary>
        /// Handling for opening help file description for this dialog.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnHelpFileDescription_Click(object sender, EventArgs e)
        {
            // Opens the table of contents of the main form's help namespace, so mainForm must be
            // non-null here.
            Help.ShowHelp(this, mainForm.helpProvider.HelpNamespace,
                          HelpNavigator.TableOfContents);
        }


        /// <summary>
        /// Populates and shows the data in the various dialog fields.
        /// </summary>
        public void PopulateAllFields()
        {
            // With no message, no rows are added and the grid is left unbound.
            if (message != null)
            {
                string buffer = String.Empty;
                // Matching uses List.Contains, so it relies on Message's equality, not on ID.
                List<Message> theSelectedMessageList = message.SupressedMessageList;

                foreach (Message sysMessage in mainForm.ActiveProjectContainer.Project.GetAllMessages)
                {
                    // check if running sys message's id equals with the current one's id
                    if (sysMessage.ID != message.ID)
                    {
                        // For example, source "Pump" and text "Overflow" give "Pump - Overflow",
                        // with the text taken in the current UI culture.
                        buffer = sysMessage.Source.Name + " - " + sysMessage.Text.GetText(mainForm.currentUICulture);

                        if (theSelectedMessageList.Contains(sysMessage))
                        {
                            AddEntry(true, buffer, sysMessage);
                        }
                        else
                        {
                            AddEntry(false, buffer, sysMessage);
                        }
                    }
                }
                // Rows are appended to data, which is never cleared, so calling this again adds
                // another full set of rows.
                this.gridEXMsgList.DataSource = data;
            }
        }


        /// <summary>
        /// returns suppressedMsgList which is a list of suppressed messages assigned
        /// potentialy to this message (is depends on current state);
        /// </summary>
        /// <value>The list of suppressed messages.</value>
        public List<Message> SuppressedMsgList
        {
            get
            {
                return suppressedMsgList;
            }
        }

        /// <summary>
        /// Adds an entry to the table responsible for this dialog's grid filler.
        /// </summary>
        /// <param name="sel">If the entry is selected.</param>
        /// <param name="name">The name of the entry.</param>
        /// <param name="obj">The object holding the data entry.</param>
        private void AddEntry(bool sel, string name, System.Object obj)
        {
            // The arguments fill Selected, Name and TheObject in that order.
            data.Rows.Add(sel, name, obj);
        }


        /// <summary>
        /// Puts all the data of this dialog into the appropriate objects.
        /// </summary>
        public virtual void StoreAllFieldsIntoObj()
        {
            // A fresh list on each call, so an earlier result is replaced rather than extended.
            suppressedMsgList = new List<Message>();
            Message sysMsg;
            foreach (GridEXRow row in gridEXMsgList.GetRows())
            {
                // The cast expects a bool in every row, which AddEntry always supplies.
                if ((bool)row.Cells["Selected"].Value)
                {
                    // With "as", a value that is not a Message would be added as null; rows from
                    // PopulateAllFields always hold a Message.
                    sysMsg = row.Cells["TheObject"].Value as Message;
                    suppressedMsgList.Add(sysMsg);
                }
            }
        }

        private void SetGridSettings()
        {
            gridEXMsgList.DataSource = data;
            gridEXMsgList.RetrieveStructure();

            // set grid presentation settings
            gridEXMsgList.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            gridEXMsgList.GridLines = GridLines.Horizontal;
            gridEXMsgList.HideSelection = HideSelection.Highlight;
            gridEXMsgList.ColumnAutoResize = false;
            gridEXMsgList.ScrollBars = Janus.Windows.GridEX.ScrollBars.None;

            // set grid columns settings
            gridEXMsgList.RootTable.Columns["TheObject"].Visible = false;
            gridEXMsgList.RootTable.Columns["TheObject"].Width = 5;
            gridEXMsgList.RootTable.Columns["Selected"].Width = 20;
            gridEXMsgList.RootTable.Columns["Name"].ColumnType = ColumnType.Text;
            gridEXMsgList.RootTable.Columns["Name"].Width = 450;
            gridEXMsgList.RootTable.Columns["Name"].Selectable = false;
            gridEXMsgList.ScrollBars = Janus.Windows.GridEX.ScrollBars.Vertical;

        }

        /// <summary>
        /// btnOK has no designer DialogResult, so this handler stores the selection first and then
        /// sets the result, which closes a dialog shown with ShowDialog.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            StoreAllFieldsIntoObj();
            DialogResult = DialogResult.OK;
        }

        private void SuppressedMsg_Load(object sender, EventArgs e)
        {

        }

    }
}
