/*
 * Shows a cockpit for the selected project item inside a border, with a drop-down toolbar for
 * choosing among that item's cockpits. Navigation enters through INavigationContext.SetContext: it
 * sets SelectedItem, which moves device event subscriptions and reloads m_Cockpits from the item's
 * parameter set, then picks a cockpit by topic and hands it to cockpitControl. The SelectedCockpit
 * setter does not switch the cockpit itself; it issues a CommandSetCurrentItem through
 * CommandProcessor. Per-type ItemNodeContainers and one OnlineReceiver are cached here and dropped
 * by Clear. Runtime-mode and internal-feature events trigger repaints and menu updates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Common;
using Siemens.Automation.PMC.Controls.Navigation;
using Siemens.Automation.PMC.Controls.Utils;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Utils;
using log4net;
using Resource = Siemens.Automation.PMC.Properties.Resource;

#pragma warning disable 1591

namespace Siemens.Automation.PMC.Controls.Cockpits
{
    public partial class WorkspaceControl : UserControl, INavigationContext
    {
        /// <summary>
        /// Logger for this type; in this class it is used only when unmerging a toolbar fails.
        /// </summary>
        static readonly ILog s_Logger = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Wraps barSubItemViews; menu clicks, menu refreshes and culture changes are forwarded to
        /// it.
        /// </summary>
        private readonly ViewsMenu m_ViewsMenu;
        /// <summary>
        /// Cockpits of the selected device keyed by topic, rebuilt by UpdateCockpits and null when
        /// the selection is not a Device; SetContext and RefreshData fall back to its first entry.
        /// </summary>
        private Dictionary<string, Cockpit> m_Cockpits;

        /// <summary>
        /// One ItemNodeContainer per type, created on first request and replaced wholesale by
        /// Clear.
        /// </summary>
        private Dictionary<Type, ItemNodeContainer> m_DevicesProperties = new Dictionary<Type, ItemNodeContainer>();
        /// <summary>
        /// Created on demand over the container stored under typeof(PropertyDisplayControl); Clear
        /// sets it to null so the next request builds one over the new dictionary.
        /// </summary>
        private OnlineReceiver m_OnlineReceiver;
        private ProjectItem m_SelectedItem;

        /// <summary>
        /// Border colour while the device is polling and the shown cockpit is an Online cockpit;
        /// the next colour is used in every other case.
        /// </summary>
        static readonly Color s_RuntimeColorDefault = Color.FromArgb(252, 183, 88);
        static readonly Color s_ColorDefault = Color.FromArgb(238, 238, 242);

        public WorkspaceControl()
        {
            InitializeComponent();

            // Set after InitializeComponent because the transition for this control is registered
            // there; ChangeCulture sets it again for the new language.
            transitionManager.Transitions[this].WaitingIndicatorProperties.Caption = Resource.Processing;

            m_ViewsMenu = new ViewsMenu(barSubItemViews);

            SetStyle(ControlStyles.UserPaint
                | ControlStyles.SupportsTransparentBackColor
                | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.DoubleBuffer, true);

            SelectedItem = null;

            cockpitControl.Workbench = this;

            // Both subscriptions are removed in Dispose.
            Runtime.Runtime.Instance.AfterRuntimeModeChanged += OnAfterRuntimeModeChanged;

            FeatureToggle.Internal.IsActiveEvent += OnInternalIsActiveEvent;

            // do not show any control at the beginning
            foreach (Control control in Controls)
                control.Visible = false;
        }

        public void Init()
        {
            m_ViewsMenu.Init();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                Runtime.Runtime.Instance.AfterRuntimeModeChanged -= OnAfterRuntimeModeChanged;
                FeatureToggle.Internal.IsActiveEvent -= OnInternalIsActiveEvent;
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Draws a 7-pixel frame inset 2 pixels from the top and left and 4 from the right and
        /// bottom; at a width of 400 the vertical edges sit at x = 2 and x = 396. Nothing is drawn
        /// without a selected item and a cockpit.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            if ((m_SelectedItem != null) && (CockpitControl.Cockpit != null))
            {
                var device = (Device)m_SelectedItem;
                bool isOnlineView = CockpitControl.Cockpit.CockpitType == CockpitTypes.Online;
                using (var pen = new Pen(device.IsPolling && isOnlineView ? s_RuntimeColorDefault : s_ColorDefault, 7f))
                {
                    var points = new Point[4];
                    points[0] = new Point(2, 2);
                    points[1] = new Point(Width - 4, 2);
                    points[2] = new Point(Width - 4, Height - 4);
                    points[3] = new Point(2, Height - 4);
                    pe.Graphics.DrawPolygon(pen, points);
                }
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Invalidate();
            Invalidate();
        }

        private readonly TypedPropertyBag m_CockpitPropertyBag = new TypedPropertyBag();

        /// <summary>
        /// Keeps the hosted cockpitControl background in step with this control.
        /// </summary>
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
                cockpitControl.BackColor = value;
            }
        }

        internal TypedPropertyBag CockpitPropertyBag
        {
            get
            {
                return m_CockpitPropertyBag;
            }
        }

        public CockpitControl CockpitControl { get { return cockpitControl; } }

        public DevExpress.XtraBars.Docking.DockManager DockManager { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ProjectItem SelectedItem
        {
            get
            {
                return m_SelectedItem;
            }
            // Setting the current value returns at once, so device handlers are never attached
            // twice. The old device is detached first, then the new state is applied, then the new
            // device is attached.
            set
            {
                if (m_SelectedItem == value)
                    return;

                var currentDevice = m_SelectedItem as Device;
                if (currentDevice != null)
                {
                    currentDevice.ParameterSetChanged -= OnDeviceParameterSetChanged;
                    if (currentDevice.IdentityChecker != null)
                    {
                        currentDevice.IdentityChecker.BreakerIsChanged -= IdentityCheckerOnBreakerIsChanged;
                        currentDevice.IdentityChecker.UnregisterChannels();
                    }
                }


                // A null item hides every child control and clears the cockpit through
                // SelectedCockpit, which sends a navigation command with an empty topic.
                if (value == null)
                {
                    m_SelectedItem = null;
                    SelectedCockpit = null;

                    foreach (Control control in Controls)
                        control.Visible = false;

                    Invalidate();
                }
                else
                {
                    foreach (Control control in Controls)
                        control.Visible = true;

                    m_SelectedItem = value;

                    // For an item named Feeder1 the control name becomes Workspace_Feeder1.
                    Name = string.Format("Workspace_{0}", m_SelectedItem.Name);

                    UpdateCockpits();

                    SetCockpitMenuItems();
                }

                var newDevice = m_SelectedItem as Device;
                if (newDevice != null)
                {
                    newDevice.ParameterSetChanged += OnDeviceParameterSetChanged;
                    if (newDevice.IdentityChecker != null)
                    {
                        newDevice.IdentityChecker.BreakerIsChanged += IdentityCheckerOnBreakerIsChanged;
                        newDevice.IdentityChecker.RegisterChannels();
                    }
                }
            }
        }

        /// <summary>
        /// Warns with the device name, identifier and online and offline values, then calls
        /// StartRuntime(false).
        /// </summary>
        private void IdentityCheckerOnBreakerIsChanged(object o, PeriodicalIdentityCheckerArgs eventArgs)
        {
            FeedbackHandler.Show(Resource.BreakerChangedDuringOnlineMode_Title,
                string.Format(Resource.BreakerChangedDuringOnlineMode_Details, eventArgs.Device.Name,
                    eventArgs.Identifier, eventArgs.OnlineValue, eventArgs.OfflineValue), PmcFeedbackBoxButton.OK,
                PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK);

            Runtime.Runtime.Instance.StartRuntime(false);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Cockpit SelectedCockpit
        {
            get
            {
                return cockpitControl.Cockpit;
            }
            // Sends a CommandSetCurrentItem built from the current item handle and the cockpit
            // topic, with an empty topic when value is null. The getter reads
            // cockpitControl.Cockpit.
            set
            {
                CommandProcessor.Instance.Do(new CommandSetCurrentItem(new NavigationContext()
                {
                    Handle = SelectedItem?.Handle,
                    Topic = value?.Topic ?? ""
                }, NavigationCommand.Default));
                Invalidate();
            }
        }
        public Project Project { get { return ProjectHandler.Project; } }
        public ProjectHandler ProjectHandler { get; set; }
        public event EventHandler RefreshCockpitLists;

        private void OnDeviceParameterSetChanged(object sender, EventArgs e)
        {
            // RefreshData is run through ControlExtensions.Invoke on this control.
            ControlExtensions.Invoke(this, new System.Action(RefreshData));
        }

        /// <summary>
        /// Raises RefreshCockpitLists with null event args, then rebuilds the views menu.
        /// </summary>
        private void RefreshCockpitViewMenuesAndDropdownlist()
        {
            if (RefreshCockpitLists != null)
            {
                RefreshCockpitLists(this, null);
            }

            SetCockpitMenuItems();
        }

        /// <summary>
        /// The menu is rebuilt for the current handle. Caption, glyph and checked entry follow the
        /// selected cockpit, and the glyph index is looked up from its topic.
        /// </summary>
        private void SetCockpitMenuItems()
        {
            m_ViewsMenu.Update(SelectedItem?.Handle);

            if (SelectedCockpit != null)
            {
                barSubItemViews.Caption = SelectedCockpit.Text;
                barSubItemViews.Glyph = StaticImageList.Instance.Views.Images[m_ViewsMenu.TopicToImageIndex(SelectedCockpit.Topic)];
                m_ViewsMenu.UpdateCheckedState(SelectedCockpit.Name);
            }
        }

        /// <summary>
        /// old records whether exactly one cockpit existed before. A repaint is forced when the
        /// list becomes null or when that single-cockpit state flips, for example going from 1
        /// cockpit to 3.
        /// </summary>
        private void UpdateCockpits()
        {
            var old = false;
            if (m_Cockpits != null)
            {
                old = m_Cockpits.Count == 1;
            }

            if (m_SelectedItem is Device)
            {
                m_Cockpits = m_SelectedItem.GetParameterSet().GetCockpits();
            }
            else
            {
                m_Cockpits = null;
            }

            if ((m_Cockpits == null) || (old != (m_Cockpits.Count == 1)))
            {
                // some content should change, so force an update
                Invalidate();
            }
        }


        void INavigationContext.GetContext(NavigationContext context)
        {
            context.Handle = SelectedItem?.Handle;
            context.Topic = SelectedCockpit != null ? SelectedCockpit.Topic : "";
        }

        /// <summary>
        /// Any running transition is ended before a new one starts, and the finally block ends the
        /// transition even if selection throws.
        /// </summary>
        void INavigationContext.SetContext(NavigationContext context)
        {
            if (transitionManager.IsTransition)
                transitionManager.EndTransition();
            transitionManager.StartTransition(this);

            try
            {
                Cockpit cockpit = null;

                SelectedItem = context.Handle.GetBody();

                var topic = context.Topic;
                // An empty topic keeps the current cockpit's topic, or uses "Properties" when no
                // cockpit is shown.
                if (topic.IsNullOrEmpty())
                {
                    topic = "Properties";
                    if (cockpitControl.Cockpit != null)
                        topic = cockpitControl.Cockpit.Topic;
                }

                if (topic.IsNotNullOrEmpty())
                {
                    // An unknown topic, or a cockpit filtered out by the device's supported tags
                    // or firmware, falls back to the first cockpit in m_Cockpits.
                    if (!m_Cockpits.TryGetValue(topic, out cockpit) ||
                        cockpit.FilteredBySupportedTags((Device)SelectedItem) ||
                        cockpit.FilteredBySupportedFirmware((Device)SelectedItem))
                    {
                        cockpit = m_Cockpits.First().Value;
                    }
                }

                if (cockpit != null)
                {
                    // Drawing stays suspended while the cockpit is swapped and is resumed in the
                    // finally block.
                    Graphic.SuspendDrawing(this);
                    try
                    {

                        cockpitControl.SetCockpit(m_SelectedItem, cockpit);
                    }
                    finally
                    {
                        Graphic.ResumeDrawing(this);
                    }
                }

                RefreshCockpitViewMenuesAndDropdownlist();
            }
            finally
            {
                transitionManager.EndTransition();
            }
        }

        [UsedImplicitly]
        public void ChangeCulture(CultureInfo culture)
        {
            // Localized resources are reapplied first, so the menu is rebuilt with captions in the
            // new culture.
            new ApplyResources(this).Do(culture);
            SetCockpitMenuItems();

            transitionManager.Transitions[this].WaitingIndicatorProperties.Caption = Resource.Processing;
        }

        private void OnAfterRuntimeModeChanged(object sender, RuntimeEventArgs e)
        {
            // Repaints so the border colour matches the new runtime state.
            Invalidate(false);
        }

        /// <summary>
        /// The cockpit list is reloaded when the internal feature toggles. If it turns off while an
        /// internal cockpit is shown, the view switches to the Properties cockpit.
        /// </summary>
        private void OnInternalIsActiveEvent(object sender, EventArgs<bool> e)
        {
            if (SelectedCockpit != null)
            {
                UpdateCockpits();

                if (!e.Value && SelectedCockpit.Internal && m_Cockpits != null)
                    SelectedCockpit = m_Cockpits["Properties"];

                RefreshCockpitViewMenuesAndDropdownlist();
            }
        }

        /// <summary>
        /// The clicked item's Tag string names the view to open.
        /// </summary>
        private void barCheckItemView_ItemClick(object sender, ItemClickEventArgs e)
        {
            m_ViewsMenu.OnItemClick(e.Item.Tag as string);
        }

        /// <summary>
        /// Used only by the web administration item, which goes to OnWebItemClick instead.
        /// </summary>
        private void barCheckItemView_WebItemClick(object sender, ItemClickEventArgs e)
        {
            m_ViewsMenu.OnWebItemClick(e.Item.Tag as string);
        }

        /// <summary>
        /// Closes the project in cockpitControl first, then clears the selection and drops the
        /// cached containers, the receiver, static display settings and the property bag.
        /// </summary>
        public void Clear()
        {
            cockpitControl.CloseProject();

            SelectedItem = null;
            m_DevicesProperties = new Dictionary<Type, ItemNodeContainer>();
            m_OnlineReceiver = null;

            PropertyDisplayControl.ClearStaticSettings();

            CockpitPropertyBag.Clear();
        }

        /// <summary>
        /// Creates an empty container for a type on first request, so repeated calls with the same
        /// type return the same instance.
        /// </summary>
        public ItemNodeContainer GetItemNodeContainer(Type type)
        {
            if (!m_DevicesProperties.ContainsKey(type))
            {
                m_DevicesProperties.Add(type, new ItemNodeContainer());
            }
            return m_DevicesProperties[type];
        }

        public OnlineReceiver GetOnlineReceiver()
        {
            if (!m_DevicesProperties.ContainsKey(typeof(PropertyDisplayControl)))
            {
                m_DevicesProperties.Add(typeof(PropertyDisplayControl), new ItemNodeContainer());
            }
            // The receiver shares the PropertyDisplayControl container, so
            // GetItemNodeContainer(typeof(PropertyDisplayControl)) returns the same one.
            return m_OnlineReceiver ?? (m_OnlineReceiver = new OnlineReceiver(m_DevicesProperties[typeof(PropertyDisplayControl)]));
        }

        public void ProcessSysCommand(SysCommand cmd)
        {
            cockpitControl.ProcessSysCommand(cmd);
        }

        /// <summary>
        /// A cockpit filtered out by the device's tags or firmware is replaced by the first
        /// cockpit. Otherwise only the menus and the cockpit data are refreshed.
        /// </summary>
        public void RefreshData()
        {
            if (SelectedCockpit != null)
            {
                // switch layout if selection is wrong
                var device = SelectedItem.Handle.GetBody<Device>();
                if (SelectedCockpit.FilteredBySupportedTags(device) || SelectedCockpit.FilteredBySupportedFirmware(device))
                {
                    SelectedCockpit = m_Cockpits.First().Value;
                }
                else
                {
                    RefreshCockpitViewMenuesAndDropdownlist();
                    cockpitControl.RefreshData();
                }
            }
        }

        /// <summary>
        /// Adds the specified bar to the workspaces's right toolbar.
        /// </summary>
        internal void AddToRightToolbar(DevExpress.XtraBars.Bar bar)
        {
            // The merged bar is hidden so its items show only in the workspace toolbar.
            barRight.Merge(bar);
            bar.Visible = false;
        }
        ///<summary>
        /// Removes the specified bar from the workspaces's right toolbar.
        /// </summary>
        internal void RemoveFromRightToolbar(DevExpress.XtraBars.Bar bar)
        {
            try
            {
                // The manager is reassigned before UnMerge. Any failure is logged and ignored, and
                // the bar is made visible again either way.
                barRight.Manager = barManager;
                barRight.UnMerge();
            }
            catch (Exception ex)
            {
                s_Logger.ErrorFormat("Error unmerging from workspace toolbar - ignoring: {0}", ex);
            }

            bar.Visible = true;
        }
    }
}
#pragma warning restore 1591
