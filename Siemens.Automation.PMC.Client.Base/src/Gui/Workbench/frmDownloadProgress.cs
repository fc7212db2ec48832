/*
 * Mirrors the main form's download progress and status text in a dialog and reports whether the
 * server's granted license covers the active project. StartOnlineCheckTimer starts a shared 200 ms
 * timer. Each tick copies the main form's progress value and status bar text, then decides from
 * the main form's flags and the server connector whether the download has ended or the server has
 * failed. When it has, the close button is enabled and the main form's running and dialog-open
 * flags are cleared. Closing the window is always cancelled; HideDialog only hides the form, stops
 * the timer and resets the form's state so the same instance can be shown again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using log4net;
using Siemens.Automation.PMC.Base.Datatypes.Enums.LicenseSystem;
namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench
{
    /// <summary>
    /// Show dialog form with two status text and progress bar.
    /// Main idea is to periodically check status messages (from status bar)
    /// and call progress bar update function.
    /// </summary>
    public class frmDownloadProgress : Form
    {
        #region logger

        /// <summary>
        /// Created once per type and named after the declaring type found by reflection, so every
        /// instance logs under the same logger.
        /// </summary>
        public static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        #region UI controls

        /// <summary>
        /// Tick interval of DownloadCheckTimer in milliseconds.
        /// </summary>
        private const int DownloadCheckEventDelay = 200;
        /// <summary>
        /// Ticks between online-server alive checks: the check runs when TimerCounter exceeds 40,
        /// so on every 41st tick, about 8.2 s at 200 ms per tick.
        /// </summary>
        private const int AliveChechTimeFactor = 40;

        private System.ComponentModel.IContainer components;
        private Janus.Windows.EditControls.UICheckBox uiCheckBox1;
        private Janus.Windows.EditControls.UIProgressBar uiProgressBar1;
        private Janus.Windows.EditControls.UIButton button1;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox1;
        private System.Windows.Forms.Label label1;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox3;
        private System.Windows.Forms.Label label2;
        #endregion

        /// <summary>
        /// While true, every tick enables the close button and clears the main form's
        /// DownloadIsRunning and DownloadDialogOpen flags.
        /// </summary>
        private bool enableCloseButton;
        /// <summary>
        /// Counts ticks since the last alive check and is reset to 0 when that check runs.
        /// </summary>
        private int TimerCounter;
        private bool takeMessagesFromStatusBar;
        /// <summary>
        /// Defaults to true. While true, the tick runs all server checks; while false, a tick only
        /// copies progress and text.
        /// </summary>
        private bool afterConnect = true;
        private bool isHiden = false;
        /// <summary>
        /// Cached license add-ons from the server connector. Null means not fetched yet; HideDialog
        /// resets it to null.
        /// </summary>
        private LicenseAddOnEnum[] LicenseAddOn = null;

        /// <summary>
        /// Once true, the alive and IsDead checks are skipped, so Disconnect is not called again.
        /// HideDialog and a close attempt set it back to false.
        /// </summary>
        bool IsDeadHappened;

        MainForm mainForm;

        /// <summary>
        /// Main pump.
        /// </summary>
        private static System.Windows.Forms.Timer DownloadCheckTimer;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout only. The outer group box sits at (-42,-79), so its children move by that offset;
        /// for example, the progress bar at (54,285) appears at (12,206) in the 653x274 client
        /// area.
        /// </summary>
        private void InitializeComponent()
        {
            this.uiCheckBox1 = new Janus.Windows.EditControls.UICheckBox();
            this.uiProgressBar1 = new Janus.Windows.EditControls.UIProgressBar();
            this.button1 = new Janus.Windows.EditControls.UIButton();
            this.uiGroupBox1 = new Janus.Windows.EditControls.UIGroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.uiGroupBox3 = new Janus.Windows.EditControls.UIGroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).BeginInit();
            this.uiGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox3)).BeginInit();
            this.uiGroupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // uiCheckBox1
            // 
            this.uiCheckBox1.Location = new System.Drawing.Point(0, 0);
            this.uiCheckBox1.Name = "uiCheckBox1";
            this.uiCheckBox1.Size = new System.Drawing.Size(104, 23);
            this.uiCheckBox1.TabIndex = 0;
            // 
            // uiProgressBar1
            // 
            this.uiProgressBar1.Location = new System.Drawing.Point(54, 285);
            this.uiProgressBar1.Name = "uiProgressBar1";
            this.uiProgressBar1.Size = new System.Drawing.Size(629, 23);
            this.uiProgressBar1.TabIndex = 0;
            this.uiProgressBar1.ValueChanged += new System.EventHandler(this.uiProgressBar1_ValueChanged);
            // 
            // button1
            // 
            this.button1.DialogResult = DialogResult.OK;
            this.button1.Location = new System.Drawing.Point(589, 318);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(94, 24);
            this.button1.TabIndex = 7;
            this.button1.Text = "uiButton1";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            this.button1.EnabledChanged += new System.EventHandler(this.button1_EnabledChanged);
            // 
            // uiGroupBox1
            // 
            this.uiGroupBox1.Controls.Add(this.label1);
            this.uiGroupBox1.Controls.Add(this.label2);
            this.uiGroupBox1.Location = new System.Drawing.Point(54, 91);
            this.uiGroupBox1.Name = "uiGroupBox1";
            this.uiGroupBox1.Size = new System.Drawing.Size(629, 187);
            this.uiGroupBox1.TabIndex = 8;
            this.uiGroupBox1.Text = "uiGroupBox1";
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.BorderStyle = BorderStyle.Fixed3D;
            this.label1.Location = new System.Drawing.Point(12, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(603, 58);
            this.label1.TabIndex = 10;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.BorderStyle = BorderStyle.Fixed3D;
            this.label2.Location = new System.Drawing.Point(11, 92);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(604, 80);
            this.label2.TabIndex = 11;
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // uiGroupBox3
            // 
            this.uiGroupBox3.Controls.Add(this.button1);
            this.uiGroupBox3.Controls.Add(this.uiGroupBox1);
            this.uiGroupBox3.Controls.Add(this.uiProgressBar1);
            this.uiGroupBox3.Location = new System.Drawing.Point(-42, -79);
            this.uiGroupBox3.Name = "uiGroupBox3";
            this.uiGroupBox3.Size = new System.Drawing.Size(744, 355);
            this.uiGroupBox3.TabIndex = 10;
            this.uiGroupBox3.Text = "uiGroupBox3";
            // 
            // frmDownloadProgress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(653, 274);
            this.ControlBox = false;
            this.Controls.Add(this.uiGroupBox3);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDownloadProgress";
            this.Tag = "Download started";
            this.Text = "Download to Servers";
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).EndInit();
            this.uiGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox3)).EndInit();
            this.uiGroupBox3.ResumeLayout(false);
            this.ResumeLayout(false);

        }


        public bool EnableCloseButton
        {
            get { return enableCloseButton; }
            set { enableCloseButton = value; }
        }

        public bool AfterConnect
        {
            set { afterConnect = value; }
            get { return afterConnect; }
        }

        /// <summary>
        /// HideDialog sets this to true and every timer tick sets it back to false.
        /// </summary>
        public bool IsHiden
        {
            set { isHiden = value; }
            get { return isHiden; }
        }

        public bool TakeMessagesFromStatusBar
        {
            set { takeMessagesFromStatusBar = value; }
            get { return takeMessagesFromStatusBar; }
        }

        /// <summary>
        /// Write-only. Exceptions are logged, not thrown. The next timer tick overwrites label1
        /// with the main form's status bar text.
        /// </summary>
        public String Messages
        {
            set
            {
                try
                {
                    logger.Info("Label Text " + "<" + value + ">");
                    label1.Text = value;
                }
                catch (Exception ex)
                {
                    logger.Error("Cannot set label Text", ex);
                }
            }
        }

        /// <summary>
        /// Write-only. The next timer tick replaces the value with the main form's
        /// ProgressBarValue.
        /// </summary>
        public int ProgressBar
        {
            set
            {
                if (uiProgressBar1 != null) uiProgressBar1.Value = value;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The form is registered for visual styling only when the workbench view exists.
            if (WorkbenchSingleton.Instance.WorkbenchView != null)
            {
                WorkbenchSingleton.Instance.WorkbenchView.visualStyleManager.AddControl(this, true);
            }
        }

        /// <summary>
        /// Resets the main form's progress to 0 and mirrors it. The close button stays disabled
        /// until a tick decides the download is over.
        /// </summary>
        public frmDownloadProgress(MainForm mainForm, string DisplayCaption)
        {
            this.IsDeadHappened = false;

            LicenseAddOn = null;
            this.mainForm = mainForm;

            InitializeComponent();

            this.Text = DisplayCaption;
            // Initiate the text controls


            label1.Text = "";
            label2.Text = "";
            // Initiate progress bar
            mainForm.ProgressBarValue = 0;
            uiProgressBar1.Value = mainForm.ProgressBarValue;

            button1.Text = Properties.Resources.btnCloseDownload;
            button1.Enabled = false;
            // Initiate message caption
            uiGroupBox1.Text = Properties.Resources.msgMessages;

            this.Closing += new CancelEventHandler(frmDownloadProgress_Closing);
        }

        /// <summary>
        /// The form is never closed here; it is only hidden, and only when no download is running,
        /// so the instance stays reusable.
        /// </summary>
        private void frmDownloadProgress_Closing(object sender, CancelEventArgs e)
        {
            IsDeadHappened = false;
            e.Cancel = true;

            if (mainForm.DownloadIsRunning == false)
            {
                HideDialog();
            }
        }

        ~frmDownloadProgress()
        {
            IsDeadHappened = false;
        }

        /// <summary>
        /// The Tick handler is attached only when the timer is created, so repeated calls do not
        /// add extra handlers.
        /// </summary>
        public void StartOnlineCheckTimer()
        {
            if (DownloadCheckTimer == null)
            {
                DownloadCheckTimer = new System.Windows.Forms.Timer();
                DownloadCheckTimer.Tick += new EventHandler(DownloadCheckTimer_Tick);
                DownloadCheckTimer.Interval = DownloadCheckEventDelay;
            }
            if (DownloadCheckTimer != null)
            {
                DownloadCheckTimer.Start();
            }

            if (DownloadCheckTimer != null)
            {
                DownloadCheckTimer.Start();
            }
        }

        private void DownloadCheckTimer_Tick(object sender, EventArgs e)
        {
            // The timer keeps running while hidden only until HideDialog stops it, so a tick
            // implies the dialog is considered visible.
            isHiden = false;
            uiProgressBar1.Value = mainForm.ProgressBarValue;
            label1.Text = mainForm.StatusBarText;

            // Another caller sets EnableCloseButton to signal that the download is finished, and
            // this branch hands that on to the main form.
            if (EnableCloseButton)
            {
                mainForm.DownloadIsRunning = false;
                mainForm.DownloadDialogOpen = false;

                button1.Text = Properties.Resources.btnCloseDownload;
                button1.Enabled = true;
                button1.Focus();

                IsDeadHappened = true;
            }

            if (AfterConnect)
            {
                TimerCounter++;
                // The timer is paused while the alive check runs and restarted afterwards,
                // whatever the result.
                if (TimerCounter > AliveChechTimeFactor)
                {
                    DownloadCheckTimer.Stop();
                    TimerCounter = 0;

                    if (IsDeadHappened == false)
                    {
                        if (mainForm.ServerConnectorMng.IsOnlineServerAlive == false)
                        {
                            // The not-alive message is written only when the main form no longer
                            // reports the dialog as open.
                            if (!mainForm.DownloadDialogOpen)
                            {
                                label1.Text = Properties.Resources.msgServerNOtAlive;
                                mainForm.StatusBar_ShowText(label1.Text);
                            }

                            IsDeadHappened = true;
                            button1.Enabled = true;
                            this.EnableCloseButton = true;
                            mainForm.DownloadIsRunning = false;
                            mainForm.DownloadDialogOpen = false;
                            button1.Text = Properties.Resources.btnCloseDownload;
                            mainForm.ServerConnectorMng.Disconnect();
                            logger.Error("Download dialog receives IsOnlineServerAlive = false");
                        }
                    }
                    DownloadCheckTimer.Start();
                }

                // When the main form no longer reports the dialog as open, the download is treated
                // as finished: the button is enabled and later checks in this tick are skipped.
                if (mainForm.DownloadDialogOpen == false)
                {
                    IsDeadHappened = true;
                    button1.Enabled = true;
                    this.EnableCloseButton = true;
                    button1.Text = Properties.Resources.btnCloseDownload;
                }

                // Unlike the alive check, IsDead is queried on every tick while no failure has
                // been recorded yet.
                if (IsDeadHappened == false)
                {
                    if (mainForm.ServerConnectorMng.IsDead == true)
                    {
                        if (!mainForm.DownloadDialogOpen)
                        {
                            label1.Text = Properties.Resources.msgServerIsDead;
                            mainForm.StatusBar_ShowText(label1.Text);
                        }
                        IsDeadHappened = true;
                        button1.Enabled = true;
                        this.EnableCloseButton = true;
                        mainForm.DownloadIsRunning = false;
                        mainForm.DownloadDialogOpen = false;
                        button1.Text = Properties.Resources.btnCloseDownload;
                        mainForm.ServerConnectorMng.Disconnect();
                        logger.Error("Download dialog receives IsDead = true");
                    }
                }
            }
        }

        /// <summary>
        /// Add-ons are fetched only when the cache is null or empty, so an empty result is fetched
        /// again on the next call. Any exception is swallowed.
        /// </summary>
        public void UpdatedLicenseInfo()
        {
            try
            {
                if (LicenseAddOn == null || LicenseAddOn.Length <= 0)
                {
                    LicenseAddOn = mainForm.ServerConnectorMng.LicenseAddOn;
                }

                DisplayLicenseInfo();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Example: with 100 project points, 80 granted and a limited product, label2 shows the
        /// not-enough text formatted with (100, 80) in red. Any exception, such as from a null
        /// project container, shows the fixed fallback text.
        /// </summary>
        private void DisplayLicenseInfo()
        {
            bool isColoured = false;

            try
            {
                if (mainForm.MainPresenter.ActiveProjectContainer.Project != null)
                {
                    int projectLicensePoints = -1;
                    int systemLicensePoints = -1;

                    projectLicensePoints = mainForm.MainPresenter.ActiveProjectContainer.Project.LicensePoints;

                    // If there is no server connector, systemLicensePoints stays at -1.
                    if (mainForm.ServerConnectorMng != null)
                    {
                        systemLicensePoints = mainForm.ServerConnectorMng.GrantedLicensePoints;
                    }

                    if (systemLicensePoints < projectLicensePoints && mainForm.ServerConnectorMng.IsLicenseProductUnlimted == false)
                    {
                        string txt = Properties.Resources.txtGrantedLicenseNotEnough;
                        label2.Text = string.Format(txt, projectLicensePoints, systemLicensePoints);
                        label2.ForeColor = Color.Red;

                        isColoured = true;
                    }
                    else
                    {
                        string txt = Properties.Resources.txtPowerTagsInfo;
                        label2.Text = string.Format(txt, projectLicensePoints, systemLicensePoints);
                        label2.ForeColor = Color.Black;
                    }

                    // The dealer hint is appended when either the points warning or the
                    // cost-center warning applies.
                    bool isCostCenter = LicenseAddOnDisplay();

                    if (isCostCenter || isColoured)
                    {
                        label2.Text += "\n\n" + Properties.Resources.txtSimaticDealer;
                    }
                }
            }
            catch
            {
                label2.Text = "There are no license information";
            }
        }

        /// <summary>
        /// Returns true only when the project has at least one cost center and the server granted
        /// no Powercost add-on. In that case it appends the warning and turns label2 red.
        /// </summary>
        private bool LicenseAddOnDisplay()
        {
            bool gotIt = false;
            bool returnValue = false;

            // A null add-on list counts as no Powercost granted.
            if (LicenseAddOn != null)
            {
                foreach (LicenseAddOnEnum license in LicenseAddOn)
                {
                    switch (license)
                    {
                        case LicenseAddOnEnum.Powercost:

                            gotIt = true;
                            break;
                    }
                }
            }

            if (mainForm.MainPresenter.ActiveProjectContainer.Project.CostcenterList.Count > 0 && gotIt == false)
            {
                returnValue = true;
                label2.Text = label2.Text + "\n" + Properties.Resources.txtCostCenterLicenseMissing;
                label2.ForeColor = Color.Red;
            }

            return returnValue;
        }

        /// <summary>
        /// The handler is detached and the timer disposed and set to null, so the next
        /// StartOnlineCheckTimer creates a fresh timer.
        /// </summary>
        private void StopOnlineCheckTimer()
        {
            if (DownloadCheckTimer != null)
            {
                DownloadCheckTimer.Stop();
                DownloadCheckTimer.Tick -= new EventHandler(DownloadCheckTimer_Tick);
                DownloadCheckTimer.Dispose();
                DownloadCheckTimer = null;
            }
        }

        private void uiProgressBar1_ValueChanged(object sender, EventArgs e)
        {
        }

        private void HideDialog()
        {
            // The timer is stopped first so that no later tick copies the main form's text and
            // progress back after they are cleared.
            StopOnlineCheckTimer();
            IsDeadHappened = false;
            LicenseAddOn = null;
            isHiden = true;
            button1.Enabled = false;
            enableCloseButton = false;
            label1.Text = "";
            label2.Text = "";
            mainForm.StatusBar_ShowText("");
            uiProgressBar1.Value = 0;
            mainForm.ProgressBar_SetValue(0);
            this.Hide();
        }

        /// <summary>
        /// The button's DialogResult is OK, but a click only hides the dialog through HideDialog.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            HideDialog();
        }

        private void button1_EnabledChanged(object sender, EventArgs e)
        {
        }
    }
}
