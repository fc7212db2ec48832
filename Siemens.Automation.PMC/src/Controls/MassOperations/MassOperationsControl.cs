using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Notification;
using Siemens.Automation.PMC.Utils;

using Command = Siemens.Automation.PMC.Business.Properties.Command;

namespace Siemens.Automation.PMC.Controls.MassOperations
{
    /// <summary>
    /// Mass operations panel: the operation chosen by its text, one line per device of the project
    /// (a check box, the device and its state in the run), the operation's parameter controls of
    /// the checked devices' types and a run over the checked devices that offer the operation (a
    /// line whose device does not reads NotSupported). A line's tooltip tells why it failed.
    /// </summary>
    public class MassOperationsControl : UserControl
    {
        private const int c_CheckColumn = 0;
        private const int c_StateColumn = 3;
        private const int c_ProgressColumn = 4;

        private readonly ComboBox comboBoxType = new ComboBox();
        private readonly Button buttonRun = new Button();
        private readonly DataGridView gridLines = new DataGridView();
        private readonly ToolTip toolTipLines = new ToolTip { ShowAlways = true };
        private readonly FlowLayoutPanel panelParameters = new FlowLayoutPanel();
        private readonly List<MassOperationDeviceLine> m_Lines = new List<MassOperationDeviceLine>();
        private readonly List<IParameterControl> m_ParameterControls = new List<IParameterControl>();
        private ProjectHandler m_ProjectHandler;
        private Project m_Project;
        private IDisposable m_Subscription;

        public MassOperationsControl()
        {
            var top = new Panel { Dock = DockStyle.Top, Height = 26 };
            buttonRun.Text = "Run";
            buttonRun.Dock = DockStyle.Right;
            buttonRun.Enabled = false;
            buttonRun.Click += (s, e) => RunOperation();
            comboBoxType.Dock = DockStyle.Fill;
            comboBoxType.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxType.DisplayMember = "Text";
            comboBoxType.DataSource = new MassOperationTypes();
            comboBoxType.SelectedIndexChanged += (s, e) =>
            {
                ShowSupportedLines();
                UpdateParameterControls();
            };
            top.Controls.Add(comboBoxType);
            top.Controls.Add(buttonRun);

            gridLines.Dock = DockStyle.Fill;
            gridLines.AllowUserToAddRows = false;
            gridLines.AllowUserToDeleteRows = false;
            gridLines.RowHeadersVisible = false;
            gridLines.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            gridLines.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            gridLines.Columns.Add(new DataGridViewCheckBoxColumn { HeaderText = "", FillWeight = 15 });
            gridLines.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Device", ReadOnly = true });
            gridLines.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Type", ReadOnly = true });
            gridLines.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "State", ReadOnly = true });
            gridLines.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "%", ReadOnly = true, FillWeight = 30 });
            // a cell's tooltip is shown by the panel's own, as the panel floats inactive too (Mono's grid shows none)
            gridLines.ShowCellToolTips = false;
            gridLines.CellMouseEnter += (s, e) => toolTipLines.SetToolTip(gridLines, e.RowIndex >= 0 && e.ColumnIndex >= 0 ? gridLines[e.ColumnIndex, e.RowIndex].ToolTipText : "");
            gridLines.CurrentCellDirtyStateChanged += (s, e) =>
            {
                if (gridLines.IsCurrentCellDirty)
                {
                    gridLines.CommitEdit(DataGridViewDataErrorContexts.Commit);
                }
            };
            // a ticked check box is taken at once (Mono's check box cell tells no dirty state)
            gridLines.CellContentClick += (s, e) => gridLines.CommitEdit(DataGridViewDataErrorContexts.Commit);
            gridLines.CellValueChanged += (s, e) =>
            {
                if (e.ColumnIndex == c_CheckColumn)
                {
                    UpdateParameterControls();
                }
            };

            panelParameters.Dock = DockStyle.Bottom;
            panelParameters.AutoSize = true;
            panelParameters.FlowDirection = FlowDirection.TopDown;
            panelParameters.WrapContents = false;

            base.Controls.Add(gridLines);
            base.Controls.Add(panelParameters);
            base.Controls.Add(top);
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ProjectHandler ProjectHandler
        {
            get { return m_ProjectHandler; }
            set
            {
                m_ProjectHandler = value;
                Reset();
            }
        }

        private MassOperationType SelectedType
        {
            get { return comboBoxType.SelectedItem as MassOperationType; }
        }

        /// <summary>
        /// Drops all lines and lists the devices of the current project again, and again whenever
        /// the project gains or loses an item.
        /// </summary>
        public void Reset()
        {
            m_Lines.ForEach(x => x.PropertyChanged -= OnLinePropertyChanged);
            m_Lines.Clear();
            gridLines.Rows.Clear();
            Project project = m_ProjectHandler?.Project;
            if (project != m_Project)
            {
                m_Subscription?.Dispose();
                m_Subscription = project?.NotificationHandler.Subscribe(TypeNotification.All, changes => Reset());
                m_Project = project;
            }
            if (project != null)
            {
                foreach (IProjectItemHandle handle in project.Index.Items.Where(x => x.TypeId.IsDevice))
                {
                    var line = new MassOperationDeviceLine(handle);
                    line.PropertyChanged += OnLinePropertyChanged;
                    m_Lines.Add(line);
                    int row = gridLines.Rows.Add(false, handle.Name, handle.TypeId.GetDefaultText(), line.State.ToString(), "");
                    gridLines.Rows[row].Tag = line;
                }
            }
            ShowSupportedLines();
            UpdateParameterControls();
        }

        private IEnumerable<MassOperationDeviceLine> CheckedLines
        {
            get { return gridLines.Rows.Cast<DataGridViewRow>().Where(x => true.Equals(x.Cells[c_CheckColumn].Value)).Select(x => (MassOperationDeviceLine)x.Tag); }
        }

        /// <summary>
        /// The checked lines whose device type offers the chosen operation.
        /// </summary>
        private MassOperationDeviceLine[] GetSupportedLines(MassOperationType type)
        {
            return CheckedLines.Where(x => IsSupported(x, type)).ToArray();
        }

        private static bool IsSupported(MassOperationDeviceLine line, MassOperationType type)
        {
            return line.Handle.TypeId.GetParameterSet().DictionaryCommands.Values.OfType<Command>().Any(c => c.CompareId == type.Name);
        }

        /// <summary>
        /// Each line's state tells whether its device type offers the chosen operation, so a line
        /// the run skips does not read Supported; the last run's progress and error are cleared.
        /// </summary>
        private void ShowSupportedLines()
        {
            MassOperationType type = SelectedType;
            m_Lines.ForEach(x =>
            {
                x.ProgressState = 0;
                x.CustomTooltipText = () => "";
            });
            m_Lines.ForEach(x => x.State = type != null && IsSupported(x, type) ? MassOperationDeviceLine.StateType.Supported : MassOperationDeviceLine.StateType.NotSupported);
        }

        /// <summary>
        /// Shows the operation's parameter control of each type among the checked devices (headed
        /// by its group text) and the one of all of them.
        /// </summary>
        private void UpdateParameterControls()
        {
            m_ParameterControls.ForEach(x => x.ValidationEvent -= OnValidation);
            m_ParameterControls.Clear();
            panelParameters.Controls.Clear();
            MassOperationType type = SelectedType;
            if (type != null)
            {
                MassOperationDeviceLine[] lines = GetSupportedLines(type);
                foreach (TypeId typeId in lines.Select(x => x.Handle.TypeId).Distinct())
                {
                    AddParameterControl(type.GetParameterControl(typeId), type.GetParameterGroupText(typeId));
                }
                IParameterControl common = type.GetParameterControl(lines);
                AddParameterControl(common, common != null ? common.HeaderText : null);
            }
            UpdateRunButton();
        }

        private void AddParameterControl(IParameterControl parameterControl, string groupText)
        {
            if (parameterControl == null)
            {
                return;
            }
            var control = (Control)parameterControl;
            control.Visible = true;
            control.Dock = DockStyle.Fill;
            var group = new GroupBox { Text = groupText, AutoSize = true, Width = Math.Max(100, panelParameters.ClientSize.Width - 6) };
            group.Controls.Add(control);
            panelParameters.Controls.Add(group);
            parameterControl.ValidationEvent += OnValidation;
            m_ParameterControls.Add(parameterControl);
        }

        private void OnValidation(object sender, EventArgs<bool> e)
        {
            UpdateRunButton();
        }

        private void UpdateRunButton()
        {
            buttonRun.Enabled = SelectedType != null && GetSupportedLines(SelectedType).Any() && m_ParameterControls.All(x => x.IsValid);
        }

        /// <summary>
        /// Runs the chosen operation over the checked devices that offer it; each line shows its
        /// state and progress, a failed one its error as tooltip.
        /// </summary>
        private void RunOperation()
        {
            MassOperationType type = SelectedType;
            MassOperationDeviceLine[] lines = type != null ? GetSupportedLines(type) : new MassOperationDeviceLine[0];
            if (lines.Length == 0)
            {
                return;
            }
            ShowSupportedLines();
            buttonRun.Enabled = false;
            type.WrongUpdateFirmware += OnWrongUpdateFirmware;
            try
            {
                type.Run(m_ParameterControls.ToArray(), lines, this, line => ControlExtensions.Invoke(this, () => SelectLine(line)));
            }
            finally
            {
                type.WrongUpdateFirmware -= OnWrongUpdateFirmware;
                UpdateRunButton();
            }
        }

        private void OnWrongUpdateFirmware(object sender, DeviceLineErrorEventArgs e)
        {
            FeedbackHandler.Show(e.ErrorMsg, e.DeviceLine.Handle.Name, PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Error);
        }

        private DataGridViewRow GetRow(MassOperationDeviceLine line)
        {
            return gridLines.Rows.Cast<DataGridViewRow>().FirstOrDefault(x => x.Tag == line);
        }

        private void SelectLine(MassOperationDeviceLine line)
        {
            DataGridViewRow row = GetRow(line);
            if (row != null)
            {
                gridLines.ClearSelection();
                row.Selected = true;
            }
        }

        private void OnLinePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ControlExtensions.Invoke(this, () =>
            {
                var line = (MassOperationDeviceLine)sender;
                DataGridViewRow row = GetRow(line);
                if (row == null)
                {
                    return;
                }
                row.Cells[c_StateColumn].Value = line.State.ToString();
                row.Cells[c_StateColumn].ToolTipText = line.CustomTooltipText();
                row.Cells[c_ProgressColumn].Value = line.ProgressState > 0 ? line.ProgressState.ToString() : "";
            });
        }
    }
}
