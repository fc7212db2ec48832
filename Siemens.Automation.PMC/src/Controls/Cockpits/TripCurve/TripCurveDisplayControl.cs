/*
 * Hosts an interactive trip-curve editor for one device. It reads the long-time (L), short-time
 * (S) and instantaneous (I) settings through a TripCurveStrategy into a TripCurveParameters model,
 * shows them in spin controls, and plots the points that TripCurveCalculator derives from them.
 * Most edits flow from an editor event into the model and then through UpdateChart, which writes
 * the model back into the controls, recalculates m_ValuePairs and rebinds the chart. The property
 * getters map each setting to a device property name by device kind, curve mode and active
 * parameter set A or B. GetParameter pairs those properties with model values for SyncItems and
 * the download command. ShowItem must run before any handler, because it creates the strategy and
 * the model that every other member reads.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.MCCB;
using Siemens.Automation.PMC.Business.Devices.Sentron3WL;
using Siemens.Automation.PMC.Business.Notification;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls.Cockpits.Communication;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Utils;
using Tuple = System.Tuple;

namespace Siemens.Automation.PMC.Controls.Cockpits.TripCurve
{
    public partial class TripCurveDisplayControl : DisplayControl
    {
        /// <summary>
        /// Device shown by ShowItem. Whether it is a BreakerDevice decides the property names,
        /// initialisation paths and relative-versus-absolute values used throughout.
        /// </summary>
        private Device m_Device;
        private TripCurveParameters m_TripCurveParameters;
        /// <summary>
        /// Points from the last UpdateChart, bound to the chart. CalculatePosition searches them by
        /// current and needs at least one point.
        /// </summary>
        private List<TripCurvePoint> m_ValuePairs;
        /// <summary>
        /// Unsent edits of set A, stored when the user switches to B. Null until such a switch
        /// happens; ShowItem clears it.
        /// </summary>
        private DataStore m_dataSetA;
        /// <summary>
        /// Counterpart of m_dataSetA for set B, stored when the user switches back to A.
        /// </summary>
        private DataStore m_dataSetB;
        /// <summary>
        /// Device-specific lookup of properties and capability flags. It is recreated by ShowItem
        /// and whenever the runtime mode of this device changes.
        /// </summary>
        private TripCurveStrategy m_TripCurveStrategy;
        /// <summary>
        /// Reused description for the property panel. It is created on first use, so
        /// UpdateStatusBar(null) can re-render the last shown range.
        /// </summary>
        private RangeDescription m_Description;
        /// <summary>
        /// Crosshair label text. It is written on every mouse move and read when the chart draws
        /// the crosshair; it is empty while the pointer is outside the diagram.
        /// </summary>
        private string m_CalcValuesForToolTip = string.Empty;

        /// <summary>
        /// Builds only the designer layout. The zoom and context-menu setup done by the
        /// display-based constructor is skipped here.
        /// </summary>
        public TripCurveDisplayControl()
        {
            InitializeComponent();
        }

        public TripCurveDisplayControl(Business.Properties.Display display, bool configurationMode)
            : base(display, configurationMode)
        {
            // InitializeComponent assigns components again, so the menu below is added to the
            // container that InitializeComponent creates.
            components = new System.ComponentModel.Container();

            InitializeComponent();

            // Turns zooming off on both axes. This overrides the Y-axis zooming enabled in the
            // designer, so the log-log scale stays fixed while Y scrolling remains on.
            Diagram.EnableAxisXZooming = false;
            Diagram.EnableAxisYZooming = false;

            // A single item-less ContextMenu is shared by all six spin controls, so right-clicking
            // shows this empty menu instead of the editor's default one. Adding it to components
            // disposes it together with them.
            var menu = new System.Windows.Forms.ContextMenu();
            components.Add(menu);

            spinControlIr.ContextMenu = menu;
            spinControltr.ContextMenu = menu;

            spinControlIsd.ContextMenu = menu;
            spinControltsd.ContextMenu = menu;

            spinControlIi.ContextMenu = menu;
            spinControlIiARC.ContextMenu = menu;
        }

        /// <summary>
        /// Chart diagram as an XYDiagram. It is null if the chart holds another diagram type, which
        /// chartControl_MouseMove checks before converting coordinates.
        /// </summary>
        private XYDiagram Diagram => TripCurveChart.Diagram as XYDiagram;

        /// <summary>
        /// True when the device's active-set field reads 0. Breakers keep that field under a
        /// bitfield path, other devices under a write control switch. Only ShowItem reads it, to
        /// preselect A or B.
        /// </summary>
        private bool IsParameterSetAInUse => m_Device.ParameterSetProperties.Get<ICompoundElement>(
            m_Device is BreakerDevice ? "UNIT_CONFIGURATION_3/UNIT_CONFIGURATION_3_BITFIELD_UNIT_CONFIGURATION_3_PARAMETERS_SET" : "Write_ControlSwitchParaSet").Value.ToInt() == 0;

        /// <summary>
        /// Order number passed to the TripCurveParameters constructor. Breakers call this property
        /// MLFB, other devices OrderNumber.
        /// </summary>
        private string MLFB
        {
            get { return m_TripCurveStrategy.GetProperty(m_Device is BreakerDevice ? "MLFB" : "OrderNumber").Value.ToString(); }
        }

        /// <summary>
        /// Device property that receives the L pickup current. Breakers choose between an I2t name
        /// and an IEC255 name for set A or B; for example, TripCurveIsI2t true with set B gives
        /// LT_IR_B. Other devices ask the parameter set for its name. The set is read at call time,
        /// so the result follows the radio selection.
        /// </summary>
        private IProperty LIrProperty
        {
            get
            {
                var parameterSet = ParameterSetInUse;
                var propName = "";
                if (m_Device is BreakerDevice)
                {
                    if (m_TripCurveParameters.LParam.TripCurveIsI2t)
                    {
                        propName = parameterSet == TripCurveParameterSet.A ? "LT_IR_A" : "LT_IR_B";
                    }
                    else
                    {
                        propName = parameterSet == TripCurveParameterSet.A ? "L_THRESHOLD_IEC255_A" : "L_THRESHOLD_IEC255_B";
                    }
                }
                else
                {
                    propName = parameterSet.GetParaIr();
                }
                return m_TripCurveStrategy.GetProperty(propName).ToProperty();
            }
        }

        /// <summary>
        /// Same selection scheme as LIrProperty, applied to the L delay time: LT_TR_A/B for I2t
        /// curves and L_TIME_IEC255_A/B otherwise.
        /// </summary>
        private IProperty LTrProperty
        {
            get
            {
                var parameterSet = ParameterSetInUse;
                var propName = "";
                if (m_Device is BreakerDevice)
                {
                    if (m_TripCurveParameters.LParam.TripCurveIsI2t)
                    {
                        propName = parameterSet == TripCurveParameterSet.A ? "LT_TR_A" : "LT_TR_B";
                    }
                    else
                    {
                        propName = parameterSet == TripCurveParameterSet.A ? "L_TIME_IEC255_A" : "L_TIME_IEC255_B";
                    }
                }
                else
                {
                    propName = parameterSet.GetParatr();
                }
                return m_TripCurveStrategy.GetProperty(propName).ToProperty();
            }
        }

        /// <summary>
        /// Property for the L curve shape. Breakers store a curve-type index there, other devices
        /// an on/off switch. It returns null when a non-breaker set names no switch or the strategy
        /// returns no property, and GetParameter then leaves it out.
        /// </summary>
        private IProperty LI4tProperty
        {
            get
            {
                var parameterSet = ParameterSetInUse;
                var propName = "";
                if (m_Device is BreakerDevice)
                {
                    propName = parameterSet == TripCurveParameterSet.A ? "L_CURVE_TYPE_A" : "L_CURVE_TYPE_B";
                }
                else
                {
                    propName = parameterSet.GetParaSwitchI4tR();
                    if (string.IsNullOrEmpty(propName))
                    {
                        return null;
                    }
                }
                return m_TripCurveStrategy.GetProperty(propName)?.ToProperty();
            }
        }

        /// <summary>
        /// Short-time pickup property. Breakers keep separate I2t and fixed-time variants per set,
        /// picked by SParam.TripCurveIsI2t.
        /// </summary>
        private IProperty SIrProperty
        {
            get
            {
                var parameterSet = ParameterSetInUse;
                var propName = "";
                if (m_Device is BreakerDevice)
                {
                    if (m_TripCurveParameters.SParam.TripCurveIsI2t)
                    {
                        propName = parameterSet == TripCurveParameterSet.A ? "ST_ISD_A_I2T" : "ST_ISD_B_I2T";
                    }
                    else
                    {
                        propName = parameterSet == TripCurveParameterSet.A ? "ST_ISD_A_Fixed" : "ST_ISD_B_Fixed";
                    }
                }
                else
                {
                    propName = parameterSet.GetParaIsd();
                }
                return m_TripCurveStrategy.GetProperty(propName).ToProperty();
            }
        }

        /// <summary>
        /// Short-time delay property, chosen the same way as SIrProperty.
        /// </summary>
        private IProperty STrProperty
        {
            get
            {
                var parameterSet = ParameterSetInUse;
                var propName = "";
                if (m_Device is BreakerDevice)
                {
                    if (m_TripCurveParameters.SParam.TripCurveIsI2t)
                    {
                        propName = parameterSet == TripCurveParameterSet.A ? "ST_TSD_A_I2T" : "ST_TSD_B_I2T";
                    }
                    else
                    {
                        propName = parameterSet == TripCurveParameterSet.A ? "ST_TSD_A_Fixed" : "ST_TSD_B_Fixed";
                    }
                }
                else
                {
                    propName = parameterSet.GetParatsd();
                }
                return m_TripCurveStrategy.GetProperty(propName).ToProperty();
            }
        }

        /// <summary>
        /// Property for the short-time I2t on/off switch; GetSTParams writes a bool to it.
        /// </summary>
        private IProperty SI2tProperty
        {
            get
            {
                var parameterSet = ParameterSetInUse;
                var propName = "";
                if (m_Device is BreakerDevice)
                {
                    propName = parameterSet == TripCurveParameterSet.A ? "ST_I2t_ON_OFF_A" : "ST_I2t_ON_OFF_B";
                }
                else
                {
                    propName = parameterSet.GetParaSwitchI2td();
                }
                return m_TripCurveStrategy.GetProperty(propName).ToProperty();
            }
        }

        /// <summary>
        /// Instantaneous pickup property for the active set.
        /// </summary>
        private IProperty IIrProperty
        {
            get
            {
                var parameterSet = ParameterSetInUse;
                var propName = "";
                if (m_Device is BreakerDevice)
                {
                    propName = parameterSet == TripCurveParameterSet.A ? "INST_II_A" : "INST_II_B";
                }
                else
                {
                    propName = parameterSet.GetParaIi();
                }
                return m_TripCurveStrategy.GetProperty(propName).ToProperty();
            }
        }

        /// <summary>
        /// Property for the second instantaneous pickup used with maintenance mode. For
        /// non-breakers it is null when the set names none or the device is a Sentron3WLDevice;
        /// GetIIParams then skips it.
        /// </summary>
        private IProperty IiARCProperty
        {
            get
            {
                var parameterSet = ParameterSetInUse;
                var propName = "";
                if (m_Device is BreakerDevice)
                {
                    propName = parameterSet == TripCurveParameterSet.A ? "Second_I_IR_A" : "Second_I_IR_B";
                }
                else
                {
                    propName = parameterSet.GetParaIiARC();
                    if (string.IsNullOrEmpty(propName) || m_Device is Sentron3WLDevice)
                    {
                        return null;
                    }
                }
                return m_TripCurveStrategy.GetProperty(propName).ToProperty();
            }
        }

        public TripCurveParameters TripCurveParameter => m_TripCurveParameters;

        public ChartControl TripCurveChart => chartControl;

        public TripCurveStrategy TripCurveStrategy => m_TripCurveStrategy;

        /// <summary>
        /// Active set decoded from the radio group's edit value. Every property getter and both
        /// Init calls read it, so changing the radio changes which device properties are addressed.
        /// </summary>
        public TripCurveParameterSet ParameterSetInUse => TripCurveParameterSetExtensions.FromEditValue(radioGroupParameterSet.EditValue);

        /// <summary>
        /// Binds the control to a device item. It creates the strategy, builds the model from
        /// device values, applies any saved memento, selects the parameter set and draws the chart,
        /// in that order.
        /// </summary>
        public override void ShowItem(ProjectItem item)
        {
            m_TripCurveStrategy = TripCurveStrategy.Create(item);
            // Drops snapshots left from an earlier item, so the first set switch for this device
            // loads from the device.
            m_dataSetB = m_dataSetA = null;
            m_Device = (Device)item;
            Workbench.AddToRightToolbar(barRight);

            // Sync and download are disabled when the strategy reports a rotary-switch ETU; Reset
            // stays available.
            barButtonItemSync.Enabled = !m_TripCurveStrategy.IsRotarySwitchEtu;
            barButtonItemLoadToDevice.Enabled = !m_TripCurveStrategy.IsRotarySwitchEtu;

            // The first series takes the device name, so the legend labels the curve with it.
            chartControl.Series[0].Name = m_Device.Name;
            // Init chart
            SetCommonParameters();
            // Builds a fresh model from device values before the memento and the set selection are
            // applied; both of those steps write into m_TripCurveParameters.
            ResetParameter();

            if (Workbench != null)
            {
                // Restores unsent edits saved when this device's control was last disposed, then
                // clears the slot so the memento is applied only once.
                var m = Workbench.CockpitPropertyBag.GetBag(GetType()).GetValue<Memento>(GetPropertyBagKey());
                if (m != null)
                {
                    m.Restore(this, m_TripCurveStrategy.IsRotarySwitchEtu);
                    Workbench.CockpitPropertyBag.GetBag(GetType()).Clear(GetPropertyBagKey());
                }
            }

            // Without a set B or dual settings, set A is forced and the selector hidden; otherwise
            // the device's active set is selected. This runs after the memento restore, so the
            // device decides the final selection. A changed EditValue raises
            // radioGroupParameterSet_EditValueChanged.
            if (!m_TripCurveStrategy.HasParameterSetB || !m_TripCurveStrategy.HasDualSettings)
            {
                radioGroupParameterSet.EditValue = TripCurveParameterSet.A.ToEditValue();
                layoutControlItemParameterSet.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            }
            else
            {
                radioGroupParameterSet.EditValue = IsParameterSetAInUse ? TripCurveParameterSet.A.ToEditValue() : TripCurveParameterSet.B.ToEditValue();
            }
            UpdateChart();

            // Dispose removes this subscription.
            Runtime.Runtime.Instance.AfterRuntimeModeChanged += OnAfterRuntimeModeChanged;
        }

        public override void Close()
        {
            // Disposing first stores the memento and removes the toolbar, both of which happen in
            // Dispose.
            Dispose();
            base.Close();
        }

        public override void ChangeCulture(CultureInfo culture)
        {
            new ApplyResources(this).Do(culture);
            // False keeps the edited values and only re-applies captions, item lists, units and
            // visibility after the resources are re-applied.
            ResetParameter(false);
            SetCommonParameters();
            UpdateChart();
            // Null keeps the last described range and re-renders it with the new resource text.
            UpdateStatusBar(null);

            base.ChangeCulture(culture);
        }

        protected override void Dispose(bool disposing)
        {
            // Runs only on explicit disposal. It stores a Memento under this device's key so the
            // next ShowItem for the same device can restore unsent edits, then disposes the shared
            // context menu and designer components.
            if (disposing && (components != null))
            {
                if (Workbench != null)
                {
                    Workbench.RemoveFromRightToolbar(barRight);
                    Workbench.CockpitPropertyBag.GetBag(GetType()).SetValue(GetPropertyBagKey(), new Memento(this));
                }
                Runtime.Runtime.Instance.AfterRuntimeModeChanged -= OnAfterRuntimeModeChanged;
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void barButtonItemLoadToDevice_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Moving focus to the chart makes a spin control that is being edited lose focus. Its
            // Validated handler then commits the typed value before the parameters are collected.
            SetFocusToChart();

            // Writes the values into the project first. Then, if the device's parameter set
            // defines a DownloadTripCurveParameter command, it runs that command.
            SyncItems();
            if (m_Device.GetParameterSet().DictionaryCommands.TryGetValue
                        ("DownloadTripCurveParameter", out Item macroItem))
            {
                // The callback fills the command's parameter list with a fresh enumeration of
                // GetParameter, so properties are resolved for the set selected at that moment.
                m_Device.CmdDeviceAction((Command)macroItem, (x) =>
                {
                    var downloadTripCurveParameter = (IDownloadTripCurveParameter)x;
                    downloadTripCurveParameter.Parameter.AddRange(GetParameter());
                    downloadTripCurveParameter.DeviceValidationDifferenceIsAllowed = false;
                });
            }
        }

        private void barButtonItemReset_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Discards all edits by rebuilding the model from device values for the active set.
            SetFocusToChart();
            ResetParameter();
            UpdateChart();
        }

        private void barButtonItemSync_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Commits pending editor input, then writes the values into the project without
            // downloading.
            SetFocusToChart();
            SyncItems();
        }

        private void chartControl_CustomDrawCrosshair(object sender, CustomDrawCrosshairEventArgs e)
        {
            // Replaces every crosshair label with the text from chartControl_MouseMove. The label
            // therefore shows the trip time at the pointer's current rather than at the nearest
            // series point.
            foreach (CrosshairElement element in e.CrosshairElements)
            {
                // Custom crosshair label text.
                element.LabelElement.Text = m_CalcValuesForToolTip;
            }
        }

        private void chartControl_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (Diagram == null)
            {
                return;
            }
            // The numerical argument is the current on the logarithmic X axis. Outside the diagram
            // the coordinates are empty and the label text is cleared.
            DiagramCoordinates dC = Diagram.PointToDiagram(e.Location);
            m_CalcValuesForToolTip = !dC.IsEmpty ? CalculatePosition(dC.NumericalArgument) : string.Empty;
        }

        private void checkEditI2t_CheckedChanged(object sender, EventArgs e)
        {
            // Switches the short-time curve between I2t and a fixed delay.
            m_TripCurveParameters.SParam.TripCurve = (checkEditI2t.Checked) ? TripCurveExponent.I2T : TripCurveExponent.None;

            // For breakers the curve type changes which tsd values are valid, so the tsd list is
            // reloaded and the controls are re-ranged without resetting values.
            if (m_Device is BreakerDevice)
            {
                m_TripCurveParameters.UpdateSCurveType3WL10(m_TripCurveStrategy, ParameterSetInUse);
                spinControltsd.SetItems(m_TripCurveParameters.SParam.TsdSpinValuesDisplay, m_TripCurveParameters.SParam.TsdSpinValues);
                ResetParameter(false);
            }
            UpdateChart();
        }

        private void checkEditI4t_CheckedChanged(object sender, EventArgs e)
        {
            // L curve exponent is I4t when checked and I2t otherwise; no layout refresh follows.
            m_TripCurveParameters.LParam.TripCurve = (checkEditI4t.Checked) ? TripCurveExponent.I4T : TripCurveExponent.I2T;
            UpdateChart();
        }

        private void radioGroupParameterSet_EditValueChanged(object sender, EventArgs e)
        {
            // When this runs, the model still holds the set being left, so that set is stored
            // first. Switching to A stores B's values in m_dataSetB, then restores A's snapshot
            // or, without one, reloads A from the device. Example: edit Ir in A and switch to B,
            // so A is stored and B loaded; switching back brings A's edited Ir back if it lies
            // within the current range.
            string editValue = radioGroupParameterSet.EditValue as string;
            if (editValue.IsNotNullOrEmpty())
            {
                switch (editValue)
                {
                    case "ParameterSetA":
                        m_dataSetB = new DataStore(this);
                        if (m_dataSetA != null)
                        {
                            m_dataSetA.Restore();
                        }
                        else
                        {
                            ResetParameter();
                        }
                        break;

                    case "ParameterSetB":
                        m_dataSetA = new DataStore(this);
                        if (m_dataSetB != null)
                        {
                            m_dataSetB.Restore();
                        }
                        else
                        {
                            ResetParameter();
                        }
                        break;
                }
            }
            // Maintenance-mode support depends on the set, so visibility is refreshed even when
            // the value matched neither case.
            SetMMVisibility();
            UpdateChart();
        }

        private void radioGroupLCurveType_EditValueChanged(object sender, EventArgs e)
        {
            // Breakers only: the selected item becomes the L curve-type index and the controls are
            // re-ranged for it. The cast expects the radio items' values to be ints.
            if (m_Device is BreakerDevice)
            {
                m_TripCurveParameters.LParam.TripCurve3WL10Index = (int)radioGroupLCurveType.EditValue;
                ResetParameter(false);
            }
            UpdateChart();
        }

        private void spinControl_Enter(object sender, EventArgs e)
        {
            // Shows the range, unit and tag of the focused spin control in the property panel.
            UpdateStatusBar(sender as SiemensFloatSpinControl);
        }

        private void spinControl_Leave(object sender, EventArgs e)
        {
            // Also wired to the tc combo's Leave. It clears only the status item caption; the
            // property panel keeps its last text.
            barStaticItemStatus.Caption = "";
        }

        private void comboBoxEdittc_Enter(object sender, EventArgs e)
        {
            // Trip classes are a list rather than a numeric range, so the combo uses its own
            // description builder.
            UpdateStatusBarForCombo(sender as ComboBoxEdit);
        }

        private void comboBoxEdittc_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs the update through DisplayHelper.SetItemValue with the device's notification
            // handler. The selected item must be a TripClassValue, as built in UpdateLParamLayout;
            // UpdateChart then derives Tr from the class.
            DisplayHelper.SetItemValue(sender, m_Device.Handle.GetNotificationHandler(), () =>
            {
                m_TripCurveParameters.LParam.Tc = ((TripClassValue)((ComboBoxEdit)sender).SelectedItem).ClassId;
                UpdateChart();
            });
        }

        private void spinControlIr_EditValueChanged(object sender, EventArgs e)
        {
            // While the user types, the value reaches the model only when the control reports it
            // valid. The matching Validated handler applies it unconditionally.
            SpinControlValueChecking(sender, num => m_TripCurveParameters.LParam.Ir = num);
        }

        private void spinControltr_EditValueChanged(object sender, EventArgs e)
        {
            SpinControlValueChecking(sender, num => m_TripCurveParameters.LParam.Tr = num);
        }

        private void spinControlIsd_EditValueChanged(object sender, EventArgs e)
        {
            SpinControlValueChecking(sender, num => m_TripCurveParameters.SParam.Isd = num);
        }

        private void spinControltsd_EditValueChanged(object sender, EventArgs e)
        {
            SpinControlValueChecking(sender, num => m_TripCurveParameters.SParam.Tsd = num);
        }

        private void spinControlIi_EditValueChanged(object sender, EventArgs e)
        {
            SpinControlValueChecking(sender, num => m_TripCurveParameters.IParam.Ii = num);
        }

        private void spinControlIiARC_EditValueChanged(object sender, EventArgs e)
        {
            SpinControlValueChecking(sender, num => m_TripCurveParameters.IParam.IiARC = num);
        }

        private void radioGroupMMB300_EditValueChanged(object sender, EventArgs e)
        {
            // Item values MMB300 and NoMMB300 switch maintenance mode on and off in the model.
            // SetMMVisibility then swaps the Ii and IiARC editors.
            var editValue = radioGroupMMB300.EditValue as string;
            if (editValue.IsNotNullOrEmpty())
            {
                switch (editValue)
                {
                    case "MMB300":
                        m_TripCurveParameters.IParam.MaintenanceModeUsed = true;
                        break;

                    case "NoMMB300":
                        m_TripCurveParameters.IParam.MaintenanceModeUsed = false;
                        break;
                }
            }
            SetMMVisibility();
            UpdateChart();
        }

        private void spinControlIr_Validated(object sender, EventArgs e)
        {
            // Validated fires once focus leaves, for example when SetFocusToChart runs before a
            // sync. Passing true applies the value even while IsValid is false.
            SpinControlValueChecking(sender, num => m_TripCurveParameters.LParam.Ir = num, true);
        }

        private void spinControltr_Validated(object sender, EventArgs e)
        {
            SpinControlValueChecking(sender, num => m_TripCurveParameters.LParam.Tr = num, true);
        }

        private void spinControlIsd_Validated(object sender, EventArgs e)
        {
            SpinControlValueChecking(sender, num => m_TripCurveParameters.SParam.Isd = num, true);
        }

        private void spinControltsd_Validated(object sender, EventArgs e)
        {
            SpinControlValueChecking(sender, num => m_TripCurveParameters.SParam.Tsd = num, true);
        }

        private void spinControlIi_Validated(object sender, EventArgs e)
        {
            SpinControlValueChecking(sender, num => m_TripCurveParameters.IParam.Ii = num, true);
        }

        private void spinControlIiARC_Validated(object sender, EventArgs e)
        {
            SpinControlValueChecking(sender, num => m_TripCurveParameters.IParam.IiARC = num, true);
        }

        /// <summary>
        /// Called before every toolbar action so that pending editor input is validated first.
        /// </summary>
        private void SetFocusToChart() => chartControl.Focus();

        /// <summary>
        /// Builds the crosshair text for a current. At or below the first point the time is
        /// infinite; at or beyond the last point it keeps the 0.02 s default. Both early texts omit
        /// the colon and the zone line. Otherwise the segment containing the current gives the zone
        /// of its lower point, and that zone's GetTime supplies the time.
        /// </summary>
        private string CalculatePosition(double current)
        {
            var t = 0.02;
            var protection = "I";
            var zone = Resource.TripCurveDisplayControl_CalculatePosition_Protection;

            var strCurrent = Resource.TripCurveDisplayControl_CalculatePosition_Current;
            var strTime = Resource.TripCurveDisplayControl_CalculatePosition_Time;

            if (current <= m_ValuePairs[0].Current)
            {
                t = double.PositiveInfinity;
                return $"{strCurrent} {StringFormatter.Format3DigitsWithPrefix(current, "A")}\r\n" +
                    $"{strTime} {StringFormatter.FormatTime(t)}";
            }
            if (current >= m_ValuePairs.Last().Current)
            {
                return $"{strCurrent} {StringFormatter.Format3DigitsWithPrefix(current, "A")}\r\n" +
                    $"{strTime} {StringFormatter.FormatTime(t)}";
            }

            // Finds i where points[i].Current < current <= points[i+1].Current. Example: currents
            // 100 (L), 500 (S), 2000 (I) and 20000 with current 800 fall in (500, 2000], which
            // selects S.
            for (var i = 0; i < m_ValuePairs.Count - 1; ++i)
            {
                if (current > m_ValuePairs[i].Current && current <= m_ValuePairs[i + 1].Current)
                {
                    protection = m_ValuePairs[i].Protection;
                    break;
                }
            }

            // Zone names come from the group captions in this control's resources, so they follow
            // the current UI culture.
            var sar = new System.ComponentModel.ComponentResourceManager(GetType());

            switch (protection)
            {
                case "L":
                    t = m_TripCurveParameters.LParam.GetTime(current, true);
                    zone = sar.GetString("layoutControlGroupL.Text");
                    break;

                case "S":
                    t = m_TripCurveParameters.SParam.GetTime(current, true);
                    zone = sar.GetString("layoutControlGroupS.Text");
                    break;

                default:
                    t = TripCurveCalculator.RoundCorrect(m_TripCurveParameters.IParam.GetTime(current, false), 3);
                    zone = sar.GetString("layoutControlGroupI.Text");
                    break;
            }
            return $"{strCurrent}: {StringFormatter.Format3DigitsWithPrefix(current, "A")}\r\n" +
                $"{strTime}: {StringFormatter.FormatTime(t)}\r\n" +
                $"{zone}";
        }

        private void HideMotorProtection()
        {
            // Adjusts the L group for motor-protection ETUs. With a trip class selected, the tr
            // editor and its value label are disposed and hidden, leaving the tc combo. Without
            // one, tc is hidden and the tr caption becomes Tp. Other devices just hide tc. No code
            // here shows these items again.
            if (m_TripCurveStrategy.IsMotorProtectionEtu)
            {
                if (m_TripCurveStrategy.IsMotorProtectionTcSelected)
                {
                    // BeginInit/EndInit batch the layout changes into one relayout.
                    layoutControlGroupL.BeginInit();
                    // The null checks make repeated calls harmless, since the first call detaches
                    // and disposes the controls.
                    if (layoutControlItemtr.Control != null)
                    {
                        layoutControlItemtr.Control.Dispose();
                    }
                    layoutControlItemtr.Control = null;
                    if (layoutControlItemtr_Value.Control != null)
                    {
                        layoutControlItemtr_Value.Control.Dispose();
                    }
                    layoutControlItemtr_Value.Control = null;
                    layoutControlItemtr.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                    layoutControlItemtr_Value.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                    layoutControlGroupL.EndInit();
                }
                else
                {
                    layoutControlItemtc.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                    layoutControlItemtc_Value.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                    layoutControlItemtr.Text = Business.Commands.Resources.TripCurveDisplayControl_DisableFields_Tp;
                }
            }
            else
            {
                layoutControlItemtc.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                layoutControlItemtc_Value.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            }
        }

        private void DisableFields()
        {
            // Touches only enabled sections. The tr editor follows IsTrEnabled and the curve
            // checkboxes follow TripCurveCanChange.
            if (m_TripCurveParameters.LParam.Enabled)
            {
                spinControltr.Enabled = m_TripCurveStrategy.IsTrEnabled;
                checkEditI4t.Enabled = m_TripCurveParameters.LParam.TripCurveCanChange;
            }

            if (m_TripCurveParameters.SParam.Enabled)
            {
                // A range whose Minimum equals its Maximum allows one value only, so the editor is
                // disabled; for example, IsdMin = IsdMax = 2 leaves Isd read-only.
                spinControltsd.Enabled = !spinControltsd.Minimum.Equals(spinControltsd.Maximum);
                spinControlIsd.Enabled = !spinControlIsd.Minimum.Equals(spinControlIsd.Maximum);
                checkEditI2t.Enabled = m_TripCurveParameters.SParam.TripCurveCanChange;
            }


            if (m_TripCurveParameters.IParam.Enabled)
            {
                spinControlIi.Enabled = !spinControlIi.Minimum.Equals(spinControlIi.Maximum);
                spinControlIiARC.Enabled = !spinControlIiARC.Minimum.Equals(spinControlIiARC.Maximum);
            }
        }

        /// <summary>
        /// Lazily yields (device property, value) pairs for the enabled sections in the order L, S,
        /// I. Properties are resolved during enumeration, so the set active at that time decides
        /// the A or B names. SyncItems and the download command each enumerate afresh.
        /// </summary>
        private IEnumerable<Tuple<IProperty, object>> GetParameter()
        {
            if (m_TripCurveParameters.LParam.Enabled)
            {
                foreach (var t in GetLT_IRParams())
                {
                    yield return t;
                }

                // Tr is sent even for motor-protection ETUs, in addition to the Tc or Tp pair from
                // GetLT_IRParams.
                yield return Tuple.Create(LTrProperty, (object)m_TripCurveParameters.LParam.Tr);

                // Skipped when the device has no curve-shape property.
                var lI4t = LI4tProperty;
                if (lI4t != null)
                {
                    yield return GetLT_I4tParams(lI4t);
                }
            }
            if (m_TripCurveParameters.SParam.Enabled)
            {
                foreach (var t in GetSTParams())
                {
                    yield return t;
                }
            }
            if (m_TripCurveParameters.IParam.Enabled)
            {
                foreach (var t in GetIIParams())
                {
                    yield return t;
                }
            }
        }

        private IEnumerable<Tuple<IProperty, object>> GetIIParams()
        {
            // Breakers receive the model's relative Ii and IiARC; other devices receive the plain
            // values.
            if (m_Device is BreakerDevice)
            {
                yield return Tuple.Create(IIrProperty, (object)m_TripCurveParameters.IParam.IiRelative);
            }
            else
            {
                yield return Tuple.Create(IIrProperty, (object)m_TripCurveParameters.IParam.Ii);
            }
            // IiARC is sent only where a property for it exists.
            var iiar = IiARCProperty;
            if (iiar != null)
            {
                if (m_Device is BreakerDevice)
                {
                    yield return Tuple.Create(iiar, (object)m_TripCurveParameters.IParam.IiARCRelative);
                }
                else
                {
                    yield return Tuple.Create(iiar, (object)m_TripCurveParameters.IParam.IiARC);
                }
            }
        }

        private IEnumerable<Tuple<IProperty, object>> GetSTParams()
        {
            // Same split for Isd: relative for breakers, plain for others. Tsd is sent as is, and
            // the I2t switch as a bool.
            if (m_Device is BreakerDevice)
            {
                yield return Tuple.Create(SIrProperty, (object)m_TripCurveParameters.SParam.IsRelative);
            }
            else
            {
                yield return Tuple.Create(SIrProperty, (object)m_TripCurveParameters.SParam.Isd);
            }
            yield return Tuple.Create(STrProperty, (object)m_TripCurveParameters.SParam.Tsd);
            yield return Tuple.Create(SI2tProperty, (object)((m_TripCurveParameters.SParam.TripCurve == TripCurveExponent.I2T) ? true : false));
        }

        private Tuple<IProperty, object> GetLT_I4tParams(IProperty i4t)
        {
            // Breakers receive the curve-type index chosen in the radio group; other devices
            // receive a bool that is true only for I4t.
            if (m_Device is BreakerDevice)
            {
                return Tuple.Create(i4t, (object)m_TripCurveParameters.LParam.TripCurve3WL10Index);
            }
            return Tuple.Create(i4t, (object)((m_TripCurveParameters.LParam.TripCurve == TripCurveExponent.I4T) ? true : false));
        }

        private IEnumerable<Tuple<IProperty, object>> GetLT_IRParams()
        {
            // Sends Ir first, relative for breakers. Motor-protection ETUs also get the Tc/Tp
            // selector, written back with the value currently read from the device. Selector value
            // 1 then sends Tc, and any other value sends the model's Tr as Tp.
            if (m_Device is BreakerDevice)
            {
                yield return Tuple.Create(LIrProperty, (object)m_TripCurveParameters.LParam.IrRelative);
            }
            else
            {
                yield return Tuple.Create(LIrProperty, (object)m_TripCurveParameters.LParam.Ir);
            }
            if (m_TripCurveStrategy.IsMotorProtectionEtu)
            {
                var tcTpSelector = m_TripCurveStrategy.GetProperty("MP_TcTp_SELECTOR");

                yield return Tuple.Create(tcTpSelector.ToProperty(), (object)tcTpSelector.Value.ToInt());
                if (tcTpSelector.Value.ToInt() == 1)
                {
                    yield return Tuple.Create(m_TripCurveStrategy.GetProperty("MP_Tc").ToProperty(),
                        (object)m_TripCurveParameters.LParam.Tc);
                }
                else
                {
                    yield return Tuple.Create(m_TripCurveStrategy.GetProperty("MP_Tp").ToProperty(),
                        (object)m_TripCurveParameters.LParam.Tr);
                }
            }
        }

        /// <summary>
        /// Gives one memento slot per device ID, so cockpits of different devices do not overwrite
        /// each other.
        /// </summary>
        private string GetPropertyBagKey() => "TripCurveMemento_" + m_Device.ID;

        private void ResetParameter(bool resetValues = true)
        {
            // True reads a new model from the device for the active set; breakers use Init3WL10.
            // False keeps the existing model and only re-syncs the controls to it: items, values,
            // ranges, steps, units and visibility.
            if (resetValues)
            {
                m_TripCurveParameters = new TripCurveParameters(MLFB);

                if (m_Device is BreakerDevice)
                {
                    m_TripCurveParameters.Init3WL10(m_TripCurveStrategy, ParameterSetInUse);
                }
                else
                {
                    m_TripCurveParameters.Init(m_TripCurveStrategy, ParameterSetInUse);
                }
            }

            UpdateLParamLayout();

            layoutControlGroupS.Visibility = m_TripCurveParameters.SParam.Enabled ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

            if (m_TripCurveParameters.SParam.Enabled)
            {
                spinControlIsd.SetItems(m_TripCurveParameters.SParam.IsdSpinValuesDisplay, m_TripCurveParameters.SParam.IsdSpinValues);
                spinControlIsd.EditValueReal = m_TripCurveParameters.SParam.Isd;
                spinControlIsd.Minimum = m_TripCurveParameters.SParam.IsdMin;
                spinControlIsd.Maximum = m_TripCurveParameters.SParam.IsdMax;
                spinControlIsd.Step = m_TripCurveParameters.SParam.IsdStep;

                spinControltsd.SetItems(m_TripCurveParameters.SParam.TsdSpinValuesDisplay, m_TripCurveParameters.SParam.TsdSpinValues);
                spinControltsd.EditValueReal = m_TripCurveParameters.SParam.Tsd;
                spinControltsd.Minimum = m_TripCurveParameters.SParam.TsdMin;
                spinControltsd.Maximum = m_TripCurveParameters.SParam.TsdMax;
                spinControltsd.Step = m_TripCurveParameters.SParam.TsdStep;

                // Setting Checked raises checkEditI2t_CheckedChanged when the state changes.
                checkEditI2t.Checked = (m_TripCurveParameters.SParam.TripCurve == TripCurveExponent.I2T);
                spinControlIsd.Unit = m_TripCurveParameters.SParam.IsdUnit;
                spinControltsd.Unit = m_TripCurveParameters.SParam.TsdUnit;
            }

            // Reads the maintenance-mode radio's current selection, which is only set further
            // down. UpdateChart selects it again from the model afterwards.
            SetMMVisibility();

            layoutControlGroupI.Visibility = m_TripCurveParameters.IParam.Enabled ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

            if (m_TripCurveParameters.IParam.Enabled)
            {
                // Index 1, the second option, is selected only when the set supports maintenance
                // mode and the model uses it.
                radioGroupMMB300.SelectedIndex = m_TripCurveStrategy.HasmaintenanceMode(ParameterSetInUse) && m_TripCurveParameters.IParam.MaintenanceModeUsed ? 1 : 0;

                spinControlIi.SetItems(m_TripCurveParameters.IParam.IiSpinValuesDisplay, m_TripCurveParameters.IParam.IiSpinValues);
                spinControlIi.EditValueReal = m_TripCurveParameters.IParam.Ii;
                spinControlIi.Minimum = m_TripCurveParameters.IParam.IiMin;
                spinControlIi.Maximum = m_TripCurveParameters.IParam.IiMax;
                spinControlIi.Step = m_TripCurveParameters.IParam.IiStep;
                spinControlIi.Unit = m_TripCurveParameters.IParam.IiUnit;

                spinControlIiARC.SetItems(m_TripCurveParameters.IParam.IiARCSpinValuesDisplay, m_TripCurveParameters.IParam.IiARCSpinValues);
                spinControlIiARC.EditValueReal = m_TripCurveParameters.IParam.IiARC;
                spinControlIiARC.Minimum = m_TripCurveParameters.IParam.IiARCMin;
                spinControlIiARC.Maximum = m_TripCurveParameters.IParam.IiARCMax;
                spinControlIiARC.Step = m_TripCurveParameters.IParam.IiARCStep;
                spinControlIiARC.Unit = m_TripCurveParameters.IParam.IiARCUnit;
            }
            HideMotorProtection();
            // Runs last because it compares the ranges set above.
            DisableFields();
        }

        private void UpdateLParamLayout()
        {
            // Loads the L range and items only when the section is enabled. The I4t checkbox is
            // hidden for MCCB devices, and the curve-type radio shows only for non-rotary
            // breakers. Trip-class devices fill the combo from TcValues tuples of (id, name,
            // seconds); all others configure the tr spin range.
            layoutControlGroupL.Visibility = m_TripCurveParameters.LParam.Enabled ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            if (m_TripCurveParameters.LParam.Enabled)
            {
                spinControlIr.SetItems(m_TripCurveParameters.LParam.IrSpinValuesDisplay, m_TripCurveParameters.LParam.IrSpinValues);
                spinControlIr.EditValueReal = m_TripCurveParameters.LParam.Ir;
                spinControlIr.Minimum = m_TripCurveParameters.LParam.IrMin;
                spinControlIr.Maximum = m_TripCurveParameters.LParam.IrMax;
                spinControlIr.Step = m_TripCurveParameters.LParam.IrStep;
                spinControlIr.Unit = m_TripCurveParameters.LParam.IrUnit;
                spinControltr.Unit = m_TripCurveParameters.LParam.TrUnit;

                layoutControlItemI4t.Visibility = m_TripCurveStrategy.IsMCCBDevice ? DevExpress.XtraLayout.Utils.LayoutVisibility.Never : DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                checkEditI4t.Checked = (m_TripCurveParameters.LParam.TripCurve == TripCurveExponent.I4T);

                layoutControlItemLCurveType.Visibility = (!(m_Device is BreakerDevice) || m_TripCurveStrategy.IsRotarySwitchEtu) ? DevExpress.XtraLayout.Utils.LayoutVisibility.Never : DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                radioGroupLCurveType.EditValue = m_TripCurveParameters.LParam.TripCurve3WL10Index;

                if (m_TripCurveStrategy.IsMotorProtectionTcSelected)
                {
                    // Cleared first so that repeated resets do not duplicate the classes.
                    comboBoxEdittc.Properties.Items.Clear();
                    comboBoxEdittc.Properties.Items.AddRange(m_TripCurveParameters.LParam.TcValues.GetTextValues().Select(x => new TripClassValue
                    {
                        ClassId = x.Item1,
                        ClassName = x.Item2,
                        TimeInSeconds = x.Item3
                    }).ToArray());
                }
                else
                {
                    spinControltr.SetItems(m_TripCurveParameters.LParam.TrSpinValuesDisplay, m_TripCurveParameters.LParam.TrSpinValues);
                    spinControltr.EditValueReal = m_TripCurveParameters.LParam.Tr;
                    spinControltr.Minimum = m_TripCurveParameters.LParam.TrMin;
                    spinControltr.Maximum = m_TripCurveParameters.LParam.TrMax;
                    spinControltr.Step = m_TripCurveParameters.LParam.TrStep;
                }
            }
        }

        private void SetMMVisibility()
        {
            // Shows the maintenance-mode selector only when the active set supports it. Breakers
            // take its caption from the set-A item text.
            if (!m_TripCurveStrategy.HasmaintenanceMode(ParameterSetInUse))
            {
                layoutControlItemMMB300.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            }
            else
            {
                layoutControlItemMMB300.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                if (m_Device is BreakerDevice)
                {
                    layoutControlItemMMB300.Text = m_Device.ParameterSetProperties.Get<IParameterSetItem>("LineProtection/A/Second_I").Text;
                }
            }

            // Index 0, or no support, shows Ii; otherwise IiARC is shown. The property panel then
            // describes whichever editor is visible.
            if (!m_TripCurveStrategy.HasmaintenanceMode(ParameterSetInUse) || (radioGroupMMB300.SelectedIndex == 0))
            {
                layoutControlItemIiARC.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                layoutControlItemlbIiARC.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                layoutControlItemIi.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                layoutControlItemlbIi.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                UpdateStatusBar(spinControlIi);
            }
            else
            {
                layoutControlItemIi.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                layoutControlItemlbIi.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                layoutControlItemIiARC.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                layoutControlItemlbIiARC.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                UpdateStatusBar(spinControlIiARC);
            }
        }

        private void SetCommonParameters()
        {
            // Fills the header with caption and value for order number, ETU and In. Breakers name
            // these MLFB and EtuType, other devices OrderNumber and ETU. The ETU value uses the
            // property's string form rather than its raw Value.
            layoutControlItemMLFB.Text =
                m_TripCurveStrategy.GetProperty(m_Device is BreakerDevice ? "MLFB" : "OrderNumber").Text;
            labelControlOrderNumber.Text =
                m_TripCurveStrategy.GetProperty(m_Device is BreakerDevice ? "MLFB" : "OrderNumber").Value.ToString();

            layoutControlItemETU.Text =
                m_TripCurveStrategy.GetProperty(m_Device is BreakerDevice ? "EtuType" : "ETU").Text;
            labelControlETU.Text =
                m_TripCurveStrategy.GetProperty(m_Device is BreakerDevice ? "EtuType" : "ETU").ToProperty().ToString();

            // Sub- and superscript tags are removed because the layout caption shows plain text.
            layoutControlItemIn.Text =
                m_TripCurveStrategy.GetProperty("In").Text.RemoveSubSuperscriptTags();
            labelControlIn.Text =
                m_TripCurveStrategy.GetProperty("In").Value.ToString();

            // Axis titles are reloaded from resources so that a culture change reaches the chart.
            var sar = new System.ComponentModel.ComponentResourceManager(GetType());
            Diagram.AxisX.Title.Text = sar.GetString("resource.Text");
            Diagram.AxisY.Title.Text = sar.GetString("resource.Text1");
        }

        private void SpinControlValueChecking(object sender, Action<double> setAction, bool isValidated = false)
        {
            // Shared by the EditValueChanged and Validated handlers. It ignores senders of other
            // types, writes EditValueReal through setAction and redraws. While the control reports
            // IsValid false, typing leaves the model unchanged until Validated fires.
            var spin = sender as SiemensFloatSpinControl;
            if (spin == null)
            {
                return;
            }
            if (isValidated || spin.IsValid)
            {
                setAction.Invoke(spin.EditValueReal);
                UpdateChart();
            }
        }

        private void SyncItems()
        {
            // Wraps one CommandSetItemValue per parameter pair into a single CommandMacro
            // captioned with the sync text, then runs it through CommandProcessor.
            Business.Commands.CommandMacro command =
                new Business.Commands.CommandMacro(() => Business.Commands.Resources.CommandTripCurveSyncParameter_Text,
                    CommandType.Normal);
            foreach (var parameter in GetParameter())
            {
                command.Add(new CommandSetItemValue(parameter.Item1, parameter.Item2));
            }
            CommandProcessor.Instance.Do(command);
        }

        private void UpdateChart()
        {
            // Update Controls
            if (m_TripCurveParameters.LParam.Enabled)
            {
                // With a trip class selected, Tr is derived from the class ID through TcValues.
                // The combo then selects the class with the matching ID, or nothing if none
                // matches.
                if (m_TripCurveStrategy.IsMotorProtectionTcSelected)
                {
                    m_TripCurveParameters.LParam.Tr = m_TripCurveParameters.LParam.TcValues.GetValue(m_TripCurveParameters.LParam.Tc);
                    comboBoxEdittc.SelectedItem =
                        comboBoxEdittc.Properties.Items.Cast<TripClassValue>().FirstOrDefault(x => x.ClassId == m_TripCurveParameters.LParam.Tc);
                }
                else
                {
                    spinControltr.EditValueReal = m_TripCurveParameters.LParam.Tr;
                }

                spinControlIr.EditValueReal = m_TripCurveParameters.LParam.Ir;
                if (m_Device is BreakerDevice)
                {
                    radioGroupLCurveType.EditValue = m_TripCurveParameters.LParam.TripCurve3WL10Index;
                }
                else
                {
                    checkEditI4t.Checked = (m_TripCurveParameters.LParam.TripCurve == TripCurveExponent.I4T);
                }
                lblIr.Text = StringFormatter.Format3DigitsWithPrefix(m_TripCurveParameters.LParam.Ir, "A");
                // Formats the spin control's value, which equals Tr in the non-trip-class branch
                // above.
                lbltr.Text = StringFormatter.FormatTime(Convert.ToDouble(spinControltr.EditValueReal));

                TripClassValue tc = comboBoxEdittc.SelectedItem as TripClassValue;
                if (tc != null)
                {
                    lblTc.Text = StringFormatter.FormatTime(Convert.ToDouble(tc.TimeInSeconds));
                }

                labelControlLtmin.Text = StringFormatter.FormatTime(m_TripCurveParameters.LParam.MinimalTime);
            }
            else
            {
                lblIr.Text = string.Empty;
                lbltr.Text = string.Empty;
            }

            if (m_TripCurveParameters.SParam.Enabled)
            {
                spinControlIsd.EditValueReal = m_TripCurveParameters.SParam.Isd;
                spinControltsd.EditValueReal = m_TripCurveParameters.SParam.Tsd;

                checkEditI2t.Checked = m_TripCurveParameters.SParam.TripCurve == TripCurveExponent.I2T;

                lblIsd.Text = StringFormatter.Format3DigitsWithPrefix(m_TripCurveParameters.SParam.Isd, "A");
                // MCCB tsd is formatted as is; other devices divide by 1000, so 100 is formatted
                // as 0.1.
                lbltsd.Text = StringFormatter.FormatTime(m_TripCurveStrategy.IsMCCBDevice ? (m_TripCurveParameters.SParam.Tsd) : ((m_TripCurveParameters.SParam.Tsd) / 1000));
            }
            else
            {
                lblIsd.Text = string.Empty;
                lbltsd.Text = string.Empty;
            }

            if (m_TripCurveParameters.IParam.Enabled)
            {
                // Descriptions are refreshed from resources on every update so that they follow
                // culture changes.
                radioGroupMMB300.Properties.Items[0].Description = Resource.NoARCFlash;
                radioGroupMMB300.Properties.Items[1].Description = Resource.ARCFlash;
                // A changed SelectedIndex raises radioGroupMMB300_EditValueChanged, which
                // re-applies maintenance mode and the Ii/IiARC visibility.
                radioGroupMMB300.SelectedIndex = m_TripCurveParameters.IParam.MaintenanceModeUsed ? 1 : 0;

                spinControlIi.EditValueReal = m_TripCurveParameters.IParam.Ii;
                lblIi.Text = StringFormatter.Format3DigitsWithPrefix(m_TripCurveParameters.IParam.Ii, "A");

                spinControlIiARC.EditValueReal = m_TripCurveParameters.IParam.IiARC;
                lblIiARC.Text = StringFormatter.Format3DigitsWithPrefix(m_TripCurveParameters.IParam.IiARC, "A");
            }
            else
            {
                lblIi.Text = string.Empty;
            }

            // Calculate points
            m_ValuePairs = TripCurveCalculator.Calculate(m_TripCurveParameters.LParam, m_TripCurveParameters.SParam, m_TripCurveParameters.IParam);

            // Update Chart
            bindingSourceSeries.DataSource = m_ValuePairs;
            // Series columns come from the designer, with argument Current and value
            // TimeInSeconds. RefreshData redraws after the list is replaced.
            chartControl.DataSource = bindingSourceSeries;
            chartControl.RefreshData();
        }

        private void UpdateStatusBar(SiemensFloatSpinControl spinControl)
        {
            // A null argument re-renders the last description. Otherwise the title comes from the
            // control's Tag, such as Ir, which the designer sets on every spin control.
            if (m_Description == null)
            {
                m_Description = new RangeDescription();
            }

            if (spinControl != null)
            {
                m_Description.Min = spinControl.Minimum;
                m_Description.Max = spinControl.Maximum;
                m_Description.Unit = spinControl.Unit;
                m_Description.Title = spinControl.Tag.ToString();
            }

            lblPropertyDescription.Text = m_Description.GetDescription();
            lblPropertyTitle.Text = m_Description.Title;
        }

        private void UpdateStatusBarForCombo(ComboBoxEdit combobox)
        {
            if (m_Description == null)
            {
                m_Description = new RangeDescription();
            }

            if (combobox != null)
            {
                // Fewer than five classes are listed by name. For example, classes 10, 20 and 30
                // aggregate to "10, 20, 30, " and lose the trailing separator. Max is null, so
                // GetDescription prints that list alone; an empty combo gives an empty list.
                if (combobox.Properties.Items.Count < 5)
                {
                    m_Description.Max = null;
                    var result = "";
                    result = combobox.Properties.Items.Cast<TripClassValue>().Aggregate(result, (current, item) => current + (item.ClassName + ", "));
                    if (result.Length > 0)
                    {
                        result = result.Remove(result.Length - 2);
                    }
                    m_Description.Min = result;
                }
                else
                {
                    // Five or more classes are shown as a range from the first to the last name.
                    m_Description.Min = combobox.Properties.Items.Cast<TripClassValue>().First().ClassName;
                    m_Description.Max = combobox.Properties.Items.Cast<TripClassValue>().Last().ClassName;
                }
                m_Description.Unit = "";
                m_Description.Title = combobox.Tag.ToString();
            }

            lblPropertyDescription.Text = m_Description.GetDescription();
            lblPropertyTitle.Text = m_Description.Title;            
        }

        private void OnAfterRuntimeModeChanged(object sender, RuntimeEventArgs e)
        {
            // Events for other devices are ignored. The strategy is rebuilt for the device's new
            // state, and the controls are re-synced while keeping the edited values.
            if (e.Device == m_Device)
            {
                m_TripCurveStrategy = TripCurveStrategy.Create(m_Device);
                SetCommonParameters();
                ResetParameter(false);
                UpdateChart();
                Refresh();
            }
        }

        /// <summary>
        /// Min, Max and Unit are readable only inside GetDescription. With Max set, the text is
        /// "label: min...max unit" formatted with 0.##; for example, 1.256 and 12 with unit A give
        /// 1.26...12 A. Without Max, only Min is printed, as for trip-class lists.
        /// </summary>
        private class RangeDescription
        {
            internal string Title { get; set; }

            internal string Unit { private get; set; }

            internal object Min { private get; set; }

            internal object Max { private get; set; }

            internal string GetDescription()
            {
                if (Max != null)
                {
                    return string.Format(Resource.MinMaxValue + ": {0:0.##}...{1:0.##} {2}", Min, Max, Unit);
                }
                return string.Format(Resource.MinMaxValue + ": {0}", Min);
            }
        }

        /// <summary>
        /// Snapshot of one parameter set's values and section flags, taken from the model when the
        /// user leaves that set. Restore writes it back into the current model.
        /// </summary>
        private class DataStore
        {
            private TripCurveDisplayControl control;

            private object ParameterSet { get; set; }

            private double Ir { get; set; }

            private int Tc { get; set; }

            private double Tr { get; set; }

            private double Isd { get; set; }

            private double Tsd { get; set; }

            private TripCurveExponent TripCurveS { get; set; }

            private TripCurveExponent TripCurveL { get; set; }

            private double Ii { get; set; }

            private double IiARC { get; set; }

            private bool L_Enabled { get; set; }

            private bool S_Enabled { get; set; }

            private bool I_Enabled { get; set; }

            private bool MMB300Used { get; set; }

            public DataStore(TripCurveDisplayControl control)
            {
                this.control = control;
                ParameterSet = control.radioGroupParameterSet.EditValue;

                var parameters = control.m_TripCurveParameters;

                L_Enabled = parameters.LParam.Enabled;

                if (parameters.LParam != null)
                {
                    Ir = parameters.LParam.Ir;
                    Tr = parameters.LParam.Tr;
                    Tc = parameters.LParam.Tc;
                    TripCurveL = parameters.LParam.TripCurve;
                }

                S_Enabled = parameters.SParam.Enabled;

                if (parameters.SParam != null)
                {
                    Isd = parameters.SParam.Isd;
                    Tsd = parameters.SParam.Tsd;
                    TripCurveS = parameters.SParam.TripCurve;
                }

                I_Enabled = parameters.IParam.Enabled;

                if (parameters.IParam != null)
                {
                    MMB300Used = parameters.IParam.MaintenanceModeUsed;
                    Ii = parameters.IParam.Ii;
                    IiARC = parameters.IParam.IiARC;
                }
            }

            /// <summary>
            /// Enable flags and group visibility are always restored. Values are restored only when
            /// they lie inside the model's current Min..Max; for example, a stored Ir of 800 with
            /// IrMax 630 is skipped and the model keeps its Ir. Tc is restored only for
            /// motor-protection ETUs with a trip class selected.
            /// </summary>
            public void Restore()
            {
                if (control != null)
                {
                    control.layoutControlGroupL.Visibility = L_Enabled ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                    control.TripCurveParameter.LParam.Enabled = L_Enabled;
                    if (L_Enabled)
                    {
                        if (Ir >= control.TripCurveParameter.LParam.IrMin && Ir <= control.TripCurveParameter.LParam.IrMax)
                        {
                            control.TripCurveParameter.LParam.Ir = Ir;
                        }
                        if (Tr >= control.TripCurveParameter.LParam.TrMin && Tr <= control.TripCurveParameter.LParam.TrMax)
                        {
                            control.TripCurveParameter.LParam.Tr = Tr;
                        }
                        if (control.m_TripCurveStrategy.IsMotorProtectionEtu && control.m_TripCurveStrategy.IsMotorProtectionTcSelected)
                        {
                            control.TripCurveParameter.LParam.Tc = Tc;
                        }
                        control.TripCurveParameter.LParam.TripCurve = TripCurveL;
                    }

                    control.layoutControlGroupS.Visibility = S_Enabled ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                    control.TripCurveParameter.SParam.Enabled = S_Enabled;
                    if (S_Enabled)
                    {
                        if (Isd >= control.TripCurveParameter.SParam.IsdMin && Isd <= control.TripCurveParameter.SParam.IsdMax)
                        {
                            control.TripCurveParameter.SParam.Isd = Isd;
                        }
                        if (Tsd >= control.TripCurveParameter.SParam.TsdMin && Tsd <= control.TripCurveParameter.SParam.TsdMax)
                        {
                            control.TripCurveParameter.SParam.Tsd = Tsd;
                        }
                        control.TripCurveParameter.SParam.TripCurve = TripCurveS;
                    }

                    control.layoutControlGroupI.Visibility = I_Enabled ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                    control.TripCurveParameter.IParam.Enabled = I_Enabled;
                    if (I_Enabled)
                    {
                        control.TripCurveParameter.IParam.MaintenanceModeUsed = MMB300Used;
                        if (Ii >= control.TripCurveParameter.IParam.IiMin && Ii <= control.TripCurveParameter.IParam.IiMax)
                        {
                            control.TripCurveParameter.IParam.Ii = Ii;
                        }
                        if (IiARC >= control.TripCurveParameter.IParam.IiARCMin && IiARC <= control.TripCurveParameter.IParam.IiARCMax)
                        {
                            control.TripCurveParameter.IParam.IiARC = IiARC;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Class for saving the memento object (the previous state of the trip curve cockpit).
        /// </summary>
        protected class Memento
        {
            /// <summary>
            /// Names of items whose change makes a stored memento stale, one list per device type.
            /// </summary>
            private static readonly List<string> s_ParametersCausingMementoReset_3WL;
            private static readonly List<string> s_ParametersCausingMementoReset_3VA;
            /// <summary>
            /// Listens for value changes on the device while the memento waits in the property bag.
            /// It is disposed on restore or once the memento is stale.
            /// </summary>
            private readonly SubscriptionDisposers m_Subscriptions;
            /// <summary>
            /// Set when a listed parameter changed; Restore then leaves the control untouched.
            /// </summary>
            private bool m_IsDetached;

            private object ParameterSet { get; set; }

            private double Ir { get; set; }

            private int Tc { get; set; }

            private double Tr { get; set; }

            private double Isd { get; set; }

            private double Tsd { get; set; }

            private TripCurveExponent TripCurveL { get; set; }

            private TripCurveExponent TripCurveS { get; set; }

            private double Ii { get; set; }

            private double IiARC { get; set; }

            private bool MaintenanceModeUsed { get; set; }

            /// <summary>
            /// Each list holds every item under the type's protection-function dictionary plus the
            /// fixed names added below.
            /// </summary>
            static Memento()
            {
                // List of parameters that cause the trip curve memento to reset.
                s_ParametersCausingMementoReset_3WL =
                    Sentron3WLDevice.ParameterSet.DictionaryProperties["ProtectiveFunction"].GetAllItems()
                        .Select(x => x.Name)
                        .ToList();
                s_ParametersCausingMementoReset_3WL.AddRange(new List<string> { "FrameSize", "ETU", "In", "Aic", "Poles", "Ue", "ICW" });

                s_ParametersCausingMementoReset_3VA =
                    MCCBDevice.ParameterSet.DictionaryProperties["ProtectionFunction"].GetAllItems().Select(x => x.Name).ToList();
                s_ParametersCausingMementoReset_3VA.AddRange(new List<string> { "MLFB", "Configuration/Etu", "Market", "FrameSize", "EtuType", "In", "Aic", "Poles", "Firmware" });
            }

            public Memento(TripCurveDisplayControl control)
            {
                ParameterSet = control.radioGroupParameterSet.EditValue;

                var parameters = control.m_TripCurveParameters;

                if (parameters.LParam != null)
                {
                    Ir = parameters.LParam.Ir;
                    Tr = parameters.LParam.Tr;
                    Tc = parameters.LParam.Tc;
                    TripCurveL = parameters.LParam.TripCurve;
                }

                if (parameters.SParam != null)
                {
                    Isd = parameters.SParam.Isd;
                    Tsd = parameters.SParam.Tsd;
                    TripCurveS = parameters.SParam.TripCurve;
                }

                if (parameters.IParam != null)
                {
                    MaintenanceModeUsed = parameters.IParam.MaintenanceModeUsed;
                    Ii = parameters.IParam.Ii;
                    IiARC = parameters.IParam.IiARC;
                }

                m_Subscriptions = new SubscriptionDisposers(control.Workbench.Project.GetNotificationHandler());
                // Any AfterItemValueChanged on this device whose item name is in its type's list
                // detaches the memento and stops listening.
                m_Subscriptions.Subscribe(control.m_Device.Handle, ObjectNotification.AfterItemValueChanged, c =>
                {
                    if (DoesChangeCancelMemento(c))
                    {
                        m_IsDetached = true;
                        m_Subscriptions.Dispose();
                    }
                }, DispatchType.Send);
            }

            /// <summary>
            /// Stops listening in every case, then applies the snapshot unless it is detached.
            /// Values go only into sections enabled in the freshly reset model and only when inside
            /// the current ranges. For rotary-switch ETUs the L exponent is forced to I2t.
            /// </summary>
            public void Restore(TripCurveDisplayControl control, bool isRotaryETU = false)
            {
                m_Subscriptions.Dispose();

                if (m_IsDetached)
                {
                    // memento was discarded because one of the critical values that would falsify the memento values changed
                    return;
                }

                // Setting EditValue raises radioGroupParameterSet_EditValueChanged when it
                // changes. That handler stores and reloads sets before the values below are
                // applied.
                control.radioGroupParameterSet.EditValue = ParameterSet;

                if (control.TripCurveParameter.LParam.Enabled)
                {
                    if (Ir >= control.TripCurveParameter.LParam.IrMin && Ir <= control.TripCurveParameter.LParam.IrMax)
                    {
                        control.TripCurveParameter.LParam.Ir = Ir;
                    }
                    if (Tr >= control.TripCurveParameter.LParam.TrMin && Tr <= control.TripCurveParameter.LParam.TrMax)
                    {
                        control.TripCurveParameter.LParam.Tr = Tr;
                    }
                    if (control.m_TripCurveStrategy.IsMotorProtectionEtu && control.m_TripCurveStrategy.IsMotorProtectionTcSelected)
                    {
                        control.TripCurveParameter.LParam.Tc = Tc;
                    }
                    control.TripCurveParameter.LParam.TripCurve = isRotaryETU ? TripCurveExponent.I2T : TripCurveL;
                }

                if (control.TripCurveParameter.SParam.Enabled)
                {
                    if (Isd >= control.TripCurveParameter.SParam.IsdMin && Isd <= control.TripCurveParameter.SParam.IsdMax)
                    {
                        control.TripCurveParameter.SParam.Isd = Isd;
                    }
                    if (Tsd >= control.TripCurveParameter.SParam.TsdMin && Tsd <= control.TripCurveParameter.SParam.TsdMax)
                    {
                        control.TripCurveParameter.SParam.Tsd = Tsd;
                    }
                    control.TripCurveParameter.SParam.TripCurve = TripCurveS;
                }

                if (control.TripCurveParameter.IParam.Enabled)
                {
                    control.TripCurveParameter.IParam.MaintenanceModeUsed = MaintenanceModeUsed;
                    if (Ii >= control.TripCurveParameter.IParam.IiMin && Ii <= control.TripCurveParameter.IParam.IiMax)
                    {
                        control.TripCurveParameter.IParam.Ii = Ii;
                    }
                    if (IiARC >= control.TripCurveParameter.IParam.IiARCMin && IiARC <= control.TripCurveParameter.IParam.IiARCMax)
                    {
                        control.TripCurveParameter.IParam.IiARC = IiARC;
                    }
                }
            }

            /// <summary>
            /// Sentron3WL and Sentron3VA type IDs each check their own list; changes on any other
            /// type never cancel the memento.
            /// </summary>
            protected static bool DoesChangeCancelMemento(ObjectChanges objectChange)
            {
                if (objectChange.Handle.TypeId == TypeId.Sentron3WL)
                {
                    return s_ParametersCausingMementoReset_3WL.Contains(objectChange.ValueChanged.Item.Name);
                }
                if (objectChange.Handle.TypeId == TypeId.Sentron3VA)
                {
                    return s_ParametersCausingMementoReset_3VA.Contains(objectChange.ValueChanged.Item.Name);
                }
                return false;
            }
        }
    }
}
