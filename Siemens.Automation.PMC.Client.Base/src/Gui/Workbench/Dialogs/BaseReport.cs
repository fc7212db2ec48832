/*
 * Edits a DataProcessTask in a tabbed dialog. PopulateAllFields copies the task's title, output
 * paths, activation flag, trigger type, time frame, time trigger and event triggers into the
 * controls. StoreAllFieldsIntoObj writes them back and runs a CmdUpdateTask built from the task
 * and the copy made by CloneTask. The event list is an in-memory DataTable with one row per
 * project message, bound to the grid. Checking a row there makes that message a trigger with the
 * chosen state. The Task property returns null in this class, so every member that reads Task
 * depends on a derived dialog overriding it.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Siemens.Automation.PMC.Base.DOM.Common.Commands;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Tasks;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Messages;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Tasks;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews;
using Message = Siemens.Automation.PMC.Base.DOM.Common.Entities.Message;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.Dialogs
{
	/// <summary>
	/// Summary description for BaseReport.
	/// </summary>
	public partial class BaseReport : BaseTask
	{
		/// <summary>
		/// Snapshot from CloneTask. It is passed as the second argument of CmdUpdateTask and is the
		/// source for UpdateFrom when the dialog ends with Cancel.
		/// </summary>
		private DataProcessTask clonedTask;
		/// <summary>
		/// Backing table for gridEXEventList; its columns are created once in the constructor and
		/// its rows are appended by BindingEventListToGrid.
		/// </summary>
		private DataTable data;

		/// <summary>
		/// Constructor for the BaseReport.
		/// </summary>
		public BaseReport() : base()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The columns must exist before BindingEventListToGrid adds rows through AddEntry.
			CreateDataTable();

			// Runs after InitializeComponent, so these AutoSize settings replace whatever the
			// resources applied.
			SetControlSize();
		}

		/// <summary>
		/// Lets the check boxes and radio buttons size to their localized captions.
		/// </summary>
		private void SetControlSize()
		{
			cbActivateReport.AutoSize = true;
			rbEventTrigger.AutoSize = true;
			rbTimeTrigger.AutoSize = true;
			cbStretchIfIncomplete.AutoSize = true;
			cbToPrinter.AutoSize = true;
		}

		/// <summary>
		/// Returns null here; derived dialogs return the task they edit.
		/// </summary>
		protected virtual DataProcessTask Task
		{
			get
			{return null;}
		}

		/// <summary>
		/// Keeps a clone of the task, written back on Cancel and handed to the update command.
		/// </summary>
		protected override void CloneTask()
		{
			// Because of the "as" cast, clonedTask becomes null if the clone is not a
			// DataProcessTask.
			clonedTask = this.Task.PMCClone() as DataProcessTask;
		}

		#region Main Form Methods - events
		/// <summary>
		/// Shared by both radio buttons, which have AutoCheck off, so only this handler changes
		/// them. It reads the state before the click. If the event trigger is checked, a click on
		/// either button switches to the time trigger, and the reverse also holds, so every click
		/// flips the mode.
		/// </summary>
		private void rbEventTrigger_Click(object sender, System.EventArgs e)
		{
			if(sender == this.rbEventTrigger)
			{
				if(this.rbEventTrigger.Checked == true)
				{
					this.setEventTrigger = false;
					this.setTimeTrigger = true;
				}
				else
				{
					this.setEventTrigger = true;
					this.setTimeTrigger = false;
				}
			}
			else
			{
				if(this.rbTimeTrigger.Checked == true)
				{
					this.setEventTrigger = true;
					this.setTimeTrigger = false;
				}
				else
				{
					this.setEventTrigger = false;
					this.setTimeTrigger = true;
				}
			}
		}

		/// <summary>
		/// Write-only switch that checks the event radio button and enables or disables the event
		/// grid and its label together.
		/// </summary>
		private bool setEventTrigger
		{
			set
			{
				this.rbEventTrigger.Checked = value;
				this.lblChooseEvent.Enabled = value;
				this.gridEXEventList.Enabled = value;
			}
		}
		/// <summary>
		/// Write-only switch that checks the time radio button and enables or disables the six
		/// time-trigger controls together.
		/// </summary>
		private bool setTimeTrigger
		{
			set
			{
				this.rbTimeTrigger.Checked = value;
				this.lblStartTime.Enabled = value;
				this.lblEndTime.Enabled = value;
				this.lblIntervall.Enabled = value;
				this.clcStartTime.Enabled = value;
				this.clcEndTime.Enabled = value;
				this.cobIntervall.Enabled = value;
			}
		}
		

		/// <summary>
		/// Index 0 enables the user-defined start and end and disables stretching; any other index
		/// does the opposite.
		/// </summary>
		private void cobTimeFrame_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(cobTimeFrame.SelectedIndex==0)
			{
				clcDefinedEnd.Enabled = true;
				clcDefinedStart.Enabled = true;
				lblUserEnd.Enabled = true;
				lblUserStart.Enabled = true;
				cbStretchIfIncomplete.Enabled = false;
			}
			else 
			{
				clcDefinedEnd.Enabled = false;
				clcDefinedStart.Enabled = false;
				lblUserEnd.Enabled = false;
				lblUserStart.Enabled = false;
				cbStretchIfIncomplete.Enabled = true;
			}
		}

		private void btnHelpFileDescription_Click(object sender, System.EventArgs e)
		{
			// Opens the table of contents of the help file named by the main form's help provider.
			Help.ShowHelp(this, mainForm.helpProvider.HelpNamespace, global::System.Windows.Forms.HelpNavigator.TableOfContents);
		}

		/// <summary>
		/// Fills every control from Task; call it after Task is available. A trigger type that is
		/// neither Event nor Time leaves both groups disabled. Stored times are converted to local
		/// time for display and back to UTC when saved.
		/// </summary>
		public virtual void PopulateAllFields()
		{
			try
			{
				IPrintableTask task = this.Task as IPrintableTask;
				if (task != null)
				{
					this.edtTitle.Text = task.Title;
					this.cbToPrinter.Checked = task.UsePrinter;
				}
				this.edtOutputFile.Text = this.Task.OutputFilePath;
				this.edtExecPath.Text = this.Task.ExecPath;
				this.cbActivateReport.Checked = this.Task.Activate;
				if (this.Task.TriggerType == TriggerTypeEnum.Event)
					this.rbEventTrigger.Checked = true;
				else
					this.rbEventTrigger.Checked = false;
				this.setEventTrigger = rbEventTrigger.Checked;
				if (this.Task.TriggerType == TriggerTypeEnum.Time)
					this.rbTimeTrigger.Checked = true;
				else
					this.rbTimeTrigger.Checked = false;
				this.setTimeTrigger = rbTimeTrigger.Checked;
				this.clcDefinedStart.Value = this.Task.TimeFrame.TimeFrameStart.ToLocalTime();
				this.clcDefinedEnd.Value = this.Task.TimeFrame.TimeFrameEnd.ToLocalTime();
				this.cobTimeFrame.Items.AddRange(PropertyDictionary.getLocalizedComboBoxItems(typeof(TimeFrameEnum)));
				// The enum's integer value is used directly as the combo index, which also raises
				// cobTimeFrame_SelectedIndexChanged and sets the enabled state of the time-frame
				// controls.
				this.cobTimeFrame.SelectedIndex = (int)this.Task.TimeFrame.TimeFrameEnum;
				this.cobIntervall.Items.AddRange(PropertyDictionary.getLocalizedComboBoxItems(typeof(PeriodTypeEnum)));
				this.cobIntervall.SelectedIndex = (int)this.Task.TimeTrigger.PeriodType;
				this.clcStartTime.Value = this.Task.TimeTrigger.FirstExecutionDate.ToLocalTime();
				this.clcEndTime.Value = this.Task.TimeTrigger.LastExecutionDate.ToLocalTime();
				this.cbStretchIfIncomplete.Checked = this.Task.TimeFrame.StretchWhenIncomplete;

				BindingEventListToGrid();
				SetGridSettings();
			}
			catch(Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Adds one grid row per project message, labelled "source - text" in the current UI
		/// culture; for example, source Pump1 and text Overheat give "Pump1 - Overheat".
		/// </summary>
		private void BindingEventListToGrid()
		{
			String name = string.Empty;
			IDictionary<int, EventTriggerInfo.MessageTrigger> triggerMessages = this.Task.EventTrigger.TriggerMessages;
			
			foreach (Message theMsg in Task.Project.GetAllMessages)
			{
				name = theMsg.Source.Name + " - " + theMsg.Text.GetText(this.mainForm.currentUICulture);
				EventTriggerInfo.MessageTrigger msgTrigger = null;
				// TryGetValue leaves msgTrigger null when the message ID has no trigger, which
				// selects the unchecked row with a DBNull state.
				triggerMessages.TryGetValue(theMsg.ID, out msgTrigger);
				if (msgTrigger != null)
				{
					AddEntry(true, msgTrigger.RuntimeState, name, theMsg);
				}
				else
				{
					AddEntry(false, DBNull.Value, name, theMsg);
				}
			}
		}


		/// <summary>
		/// Store all GUI data into the Dom object.
		/// </summary>
		public virtual void StoreAllFieldsIntoObj()
		{
			// Title and UsePrinter are written only for tasks that implement IPrintableTask.
			IPrintableTask task = this.Task as IPrintableTask;
			if (task != null)
			{
				task.Title = this.edtTitle.Text;
				task.UsePrinter = this.cbToPrinter.Checked;
			}
			this.Task.Activate = this.cbActivateReport.Checked;
			this.Task.OutputFilePath = edtOutputFile.Text;
			this.Task.ExecPath = edtExecPath.Text;
			if (this.rbEventTrigger.Checked == true)
				this.Task.TriggerType = TriggerTypeEnum.Event;
			else
				this.Task.TriggerType = TriggerTypeEnum.Time;
			this.Task.TimeFrame.TimeFrameStart = this.clcDefinedStart.Value.ToUniversalTime();
			this.Task.TimeFrame.TimeFrameEnd = this.clcDefinedEnd.Value.ToUniversalTime();
			this.Task.TimeTrigger.FirstExecutionDate = this.clcStartTime.Value.ToUniversalTime();
			this.Task.TimeTrigger.LastExecutionDate = this.clcEndTime.Value.ToUniversalTime();
			// The combo selection is mapped back to the enum by its display text rather than by
			// index, so both combos need a selected item here.
			this.Task.TimeFrame.TimeFrameEnum = (TimeFrameEnum)PropertyDictionary.getRawValue(typeof(TimeFrameEnum), this.cobTimeFrame.SelectedItem.Text);

			this.Task.TimeFrame.StretchWhenIncomplete = this.cbStretchIfIncomplete.Checked;
			this.Task.TimeTrigger.PeriodType = (PeriodTypeEnum)PropertyDictionary.getRawValue(typeof(PeriodTypeEnum), this.cobIntervall.SelectedItem.Text);
			if (this.rbEventTrigger.Checked == true)
				this.Task.TriggerType = TriggerTypeEnum.Event;
			else
				this.Task.TriggerType = TriggerTypeEnum.Time;

			// The trigger set is rebuilt from the grid and replaces the old one entirely, so
			// unchecked rows drop their triggers.
			Dictionary<int, EventTriggerInfo.MessageTrigger> newTriggers = new Dictionary<int, EventTriggerInfo.MessageTrigger>();

			foreach (Janus.Windows.GridEX.GridEXRow gridRow in this.gridEXEventList.GetRows())
			{
				if (((System.Boolean)(gridRow.Cells["Selected"].Value)) == true)
				{
					Message theMessage = gridRow.Cells["TheObject"].Value as Message;
					int msgState = 0;
					try
					{
						// An empty State cell holds DBNull, whose text is empty; Parse then throws
						// and the state falls back to 0.
						msgState = Int32.Parse(gridRow.Cells["State"].Value.ToString());
					}
					catch(Exception)
					{
						msgState = 0;
					}
					MessageStateTypeEnum theState = (MessageStateTypeEnum)msgState;
					// Add throws if two selected rows carry the same message ID.
					newTriggers.Add(theMessage.ID, new EventTriggerInfo.MessageTrigger(theMessage.ID, theState));
				}
			}
			ReadOnlyDictionary<int, EventTriggerInfo.MessageTrigger> newTriggersNative = ReadOnlyDictionary<int, EventTriggerInfo.MessageTrigger>.ReadOnly(newTriggers);
			this.Task.EventTrigger.TriggerMessages = newTriggersNative;
			// Sends the edited task with its pre-edit clone through the project's command manager.
			mainForm.ActiveProjectContainer.Project.CommandManager.ExecuteCommand(new CmdUpdateTask(this.Task, this.clonedTask, null));
		}

		private void CreateDataTable()
		{
			data = new DataTable("EventData");

			// The edit handlers compare grid.Col with 0 for Selected and 1 for State, so
			// reordering these columns changes which cells they react to.
			data.Columns.Add("Selected", typeof(System.Boolean));
			data.Columns.Add("State", typeof(UInt32));
			data.Columns.Add("Name", typeof(System.String));
			data.Columns.Add("TheObject", typeof(Object));
		}

		private void AddEntry(bool sel, object messageState, string name, object obj)
		{
			// Values map to the columns by position: Selected, State, Name, TheObject.
			data.Rows.Add(sel, messageState, name, obj);
		}

		private void SetGridSettings()
		{
			this.gridEXEventList.DataSource = data;

			// Grid columns exist only after RetrieveStructure, so every column setting below must
			// follow it.
			this.gridEXEventList.RetrieveStructure();

			gridEXEventList.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
			gridEXEventList.GridLines = Janus.Windows.GridEX.GridLines.Horizontal;
			gridEXEventList.HideSelection = Janus.Windows.GridEX.HideSelection.Highlight;
			gridEXEventList.ColumnAutoResize = false;
			gridEXEventList.ScrollBars = Janus.Windows.GridEX.ScrollBars.None;

			// Hidden but kept, because StoreAllFieldsIntoObj reads the Message object from this
			// cell.
			gridEXEventList.RootTable.Columns["TheObject"].Visible = false;
			gridEXEventList.RootTable.Columns["TheObject"].Width = 5;
			gridEXEventList.RootTable.Columns["Selected"].Width = 20;
			gridEXEventList.RootTable.Columns["Name"].ColumnType = Janus.Windows.GridEX.ColumnType.Text;
			gridEXEventList.RootTable.Columns["Name"].Width = 450;
			gridEXEventList.RootTable.Columns["Name"].Selectable = false;
			gridEXEventList.ScrollBars = Janus.Windows.GridEX.ScrollBars.Vertical;
			FillStateValueList();
		}

		/// <summary>
		/// Turns the State column into a drop-down of four message states, each shown with its
		/// localized text.
		/// </summary>
		private void FillStateValueList()
		{
			Janus.Windows.GridEX.GridEXColumn gridCol = gridEXEventList.RootTable.Columns["State"];
			gridCol.HasValueList = true;
			Janus.Windows.GridEX.GridEXValueListItemCollection coll = gridCol.ValueList;

			coll.Add((Int32)MessageStateTypeEnum.Acknowledged, PropertyDictionary.getPropertyDisplayText(typeof(MessageStateTypeEnum).Name, MessageStateTypeEnum.Acknowledged.ToString()));
			coll.Add((Int32)MessageStateTypeEnum.CameIn, PropertyDictionary.getPropertyDisplayText(typeof(MessageStateTypeEnum).Name, MessageStateTypeEnum.CameIn.ToString()));
			coll.Add((Int32)MessageStateTypeEnum.Deleted, PropertyDictionary.getPropertyDisplayText(typeof(MessageStateTypeEnum).Name, MessageStateTypeEnum.Deleted.ToString()));
			coll.Add((Int32)MessageStateTypeEnum.WentOut, PropertyDictionary.getPropertyDisplayText(typeof(MessageStateTypeEnum).Name, MessageStateTypeEnum.WentOut.ToString()));
			
			gridCol.EditType = Janus.Windows.GridEX.EditType.MultiColumnDropDownList;
			gridCol.EditValueList = coll;
		}


		private void btnOK_Click(object sender, EventArgs e)
		{
			// If storing throws, DialogResult is never set and the dialog stays open.
			this.StoreAllFieldsIntoObj();

			this.DialogResult = DialogResult.OK;
		}

		
		/// <summary>
		/// When the dialog ends with Cancel, the clone's values are copied back into the task,
		/// undoing edits that were already written to it.
		/// </summary>
		private void BaseReport_FormClosed(object sender, FormClosedEventArgs e)
		{
			if(this.DialogResult == DialogResult.Cancel)
				this.Task.UpdateFrom(clonedTask);
		}

		/// <summary>
		/// Handles validation of both time-trigger calendars. An end of 09:45 with a start of 10:00
		/// shows the message and cancels, which keeps focus in the control. Equal times pass.
		/// </summary>
		private void timeTriggerValidating(object sender, CancelEventArgs e)
		{
			if(this.clcEndTime.Value < this.clcStartTime.Value)
			{
				MessageBox.Show("End Time must be greater than Start Time");
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Blocks editing of the State column in rows whose Selected box is unchecked.
		/// </summary>
		private void gridEXEventList_EditingCell(object sender, Janus.Windows.GridEX.EditingCellEventArgs e)
		{
			Janus.Windows.GridEX.GridEX grid = sender as Janus.Windows.GridEX.GridEX;
			if (grid.Col==1)
			{
				Janus.Windows.GridEX.GridEXRow currentRow = gridEXEventList.CurrentRow;
				if (((System.Boolean)(currentRow.Cells["Selected"].Value)) == false)
				{
					e.Cancel = true;
				}
			}
		}

		/// <summary>
		/// Toggling Selected resets State: unchecking clears it to DBNull, and checking defaults it
		/// to CameIn.
		/// </summary>
		private void gridEXEventList_CellValueChanged(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
		{
			Janus.Windows.GridEX.GridEX grid = sender as Janus.Windows.GridEX.GridEX;
			if (grid.Col==0)
			{
				Janus.Windows.GridEX.GridEXRow currentRow = gridEXEventList.CurrentRow;
				if (((System.Boolean)(this.gridEXEventList.GetValue("Selected"))) == false)
				{
					currentRow.Cells["State"].Value = DBNull.Value;
				}
				else
				{
					currentRow.Cells["State"].Value = (Int32)MessageStateTypeEnum.CameIn;
				}
			}
		}
		#endregion
	}
}
