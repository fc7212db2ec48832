/*
 * Shows a small borderless popup in which the user edits a time value in a calendar combo, then
 * confirms with the OK button or Enter, or cancels with Escape. Callers set and read the value
 * through the DateTime property and must place the form themselves, since its start position is
 * manual. On load it joins the workbench visual styling when a workbench view exists.
 */
#region Using Directives

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Siemens.Automation.PMC.Client.Base.Gui;

#endregion

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.Dialogs
{
	public class SpecialDateTimeDialog : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private Janus.Windows.EditControls.UIGroupBox grBackground;
		private Janus.Windows.CalendarCombo.CalendarCombo calendarCombo;
		private Janus.Windows.EditControls.UIButton btnOK;

		/// <summary>
		/// The designer container is released only when disposing is true, meaning the call came
		/// from Dispose rather than the finalizer.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.grBackground = new Janus.Windows.EditControls.UIGroupBox();
			this.btnOK = new Janus.Windows.EditControls.UIButton();
			this.calendarCombo = new Janus.Windows.CalendarCombo.CalendarCombo();
			((System.ComponentModel.ISupportInitialize)(this.grBackground)).BeginInit();
			this.grBackground.SuspendLayout();
			this.SuspendLayout();
			// 
			// grBackground
			// 
			this.grBackground.Controls.Add(this.btnOK);
			this.grBackground.Controls.Add(this.calendarCombo);
			this.grBackground.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grBackground.FrameStyle = Janus.Windows.EditControls.FrameStyle.None;
			this.grBackground.Location = new System.Drawing.Point(0, 0);
			this.grBackground.Name = "grBackground";
			this.grBackground.Size = new System.Drawing.Size(234, 20);
			this.grBackground.TabIndex = 0;
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(202, 8);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(29, 19);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			// 
			// calendarCombo
			// 
			this.calendarCombo.DateFormat = Janus.Windows.CalendarCombo.DateFormat.LongTime;
			this.calendarCombo.DropDownCalendar.FirstMonth = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
			this.calendarCombo.DropDownCalendar.Name = "";
			this.calendarCombo.Location = new System.Drawing.Point(2, 8);
			this.calendarCombo.Name = "calendarCombo";
			this.calendarCombo.ShowUpDown = true;
			this.calendarCombo.Size = new System.Drawing.Size(200, 20);
			this.calendarCombo.TabIndex = 1;
			this.calendarCombo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.calendarCombo_KeyPress);
			// 
			// SpecialDateTimeDialog
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(234, 20);
			this.Controls.Add(this.grBackground);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "SpecialDateTimeDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Color Dialog";
			((System.ComponentModel.ISupportInitialize)(this.grBackground)).EndInit();
			this.grBackground.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// Reads and writes the combo's value directly, so reading it after the dialog closes
		/// returns the user's choice.
		/// </summary>
		public DateTime DateTime
		{
			get
			{
				return calendarCombo.Value;
			}
			set
			{
				calendarCombo.Value = value;
			}
		}
		
		public SpecialDateTimeDialog()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
		}
		
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Styling is skipped when there is no workbench view, which avoids a null dereference.
			if (WorkbenchSingleton.Instance.WorkbenchView != null)
			{
				WorkbenchSingleton.Instance.WorkbenchView.visualStyleManager.AddControl(this, true);
			}
		}

		private void calendarCombo_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// '\r' is Enter and 27 is Escape; setting DialogResult closes a form shown with
			// ShowDialog and passes that result back to the caller.
			if (e.KeyChar =='\r') 
				DialogResult = DialogResult.OK;
			else if (e.KeyChar == 27) //esc
				DialogResult = DialogResult.Cancel;
		}
	}
}
