using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Siemens.Automation.PMC.Client.Base;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.Datatypes.Common;
using log4net;
using System.Reflection;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using System.Drawing;
using System.Net;
using Janus.Windows.GridEX;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using System.Net.NetworkInformation;
using Siemens.Automation.PMC.Base.Reporting.PconfReportC;
using Siemens.Automation.PMC.Base.Reporting.PconfReportB;
using Siemens.Automation.PMC.Base.Reporting.PconfReportA;
using Siemens.Automation.PMC.Base.Reporting;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench;
using Siemens.Automation.PMC.Base.DOM.Framework;

namespace Siemens.Automation.PMC.Powerconfig.Base
{
    /// <summary>
    /// This class manage the refresh of client power configuration datagrid
    /// depending on the selection of the treeview items ( like device, module, submodule.. etc)
    /// </summary>
    public class PconfGridExPresenter : PconfBaseGridExPresenter
    {
        /// <summary>
        /// Defines a delegate to call the setDeviceParameter Method via the main thread.
        /// </summary>
        /// <param name="parameterProvider">The parameter provider to store the value in.</param>
        /// <param name="dataMember">The dataMember of the Gridex object.</param>
        /// <param name="objDOMValue">The new value.</param>
        public delegate void SetDeviceParameterDelegate(IDeviceParameterProvider parameterProvider, String dataMember, Object objDOMValue);

        /// <summary>
        /// Logger instance for tracing
        /// </summary>
        private static readonly ILog logger =
            LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Defines an event, which is raised if user changes the selection
        /// of the datagrid.
        /// </summary>
        public event SelectionChangedHandler SelectionChanged;

        /// <summary>
        /// Defines an event, which is raised if a the selection of the treeview .
        /// </summary>
        public event TreeViewEventHandler TreeViewSelectionChanged;

        /// <summary>
        /// Base class to view Device parameters
        /// </summary>
        private PconfGridEXView view;
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="PconfGridExPresenter"/> class 
        /// with a default <seealso cref="PconfGridEXView"/>.
        /// </summary>
        public PconfGridExPresenter()
            : base(new PconfGridEXView(), PropertiesStyle.SingleRow)
        {
            logger.Info("PconfGridExPresenter::PconfGridExPresenter");
            // The base constructor keeps the PconfGridEXView passed above as View, so this cast
            // holds; the typed field is needed to wire the view-specific events below.
            view = (PconfGridEXView) View;

            view.GridExUpdatingCell += new GridExUpdatingCellHandler(view_GridExUpdatingCell);

            view.PconfPrint += new PconfPrintEventHandler(view_PconfPrint);
            view.PconfPrintPreview += new PconfPrintPreviewEventHandler(view_PconfPrintPreview);

            view.GridExFormattingRow += new GridExFormatingRowHandler(view_GridExFormattingRow);

            view.GridExEditingCell += new GridExEditingCellHandler(view_GridExEditingCell);

            // Tree selection is routed through this class's override, which rebuilds the provider
            // dictionary for the selected subtree.
            this.TreeViewSelectionChanged += new TreeViewEventHandler(pconfController_TreeViewSelectionChanged);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Recursive search for e.g modules and submodules of choosen device.
        /// </summary>
        /// <param name="treeNode">Treenode from selected device -> recursive search for submodules</param>
        /// <param name="startLevel">Store level of submodules to get high and low depth of tree</param>
        /// <param name="parentId">Position of parent device</param>
        /// <returns>The first node following the searched subtree</returns>
        private TreeNode FindSubNodeParameterProvider(TreeNode treeNode, int startLevel, ref Int32 parentId)
        {
            // parentCounter keeps the id value on entry, and every node stored at this recursion
            // level gets it as childId. Example: entering with parentId 0, a device gets ids 1 and
            // 0; the recursive call for its two modules starts with parentCounter 1, so they get 2
            // and 1, then 3 and 1.
            Int32 parentCounter = parentId;

            // A node without a parent is a root. Its level becomes the boundary and the walk
            // starts at the next visible node, so the root itself is never stored.
            if (treeNode.Parent == null)
            {
                // Set start level
                startLevel = treeNode.Level;
                // Take next node ( the devices )
                treeNode = treeNode.NextVisibleNode;
            }

            // The walk ends at the first node no deeper than startLevel, which is the end of the
            // subtree, or when there are no more visible nodes.
            while (treeNode != null && startLevel < treeNode.Level)
            {
                // -1 means the caller passed a non-root node. That node is always stored first,
                // and its level becomes the boundary, so its following siblings end the walk.
                if (startLevel == -1)
                {
                    startLevel = treeNode.Level;
                }

                // Counter to check whether CPU, CP or read module has the same parent
                parentId += 1;

                BaseNode baseNode = treeNode.Tag as BaseNode;

                // Put node into DeviceParameterProviderInfoDict
                StoreNodeParameterProvider(baseNode, treeNode.Level, parentId, parentCounter);

                if (treeNode.FirstNode != null)
                {
                    // The recursive call returns the first node after the child subtree, and this
                    // loop continues from there. Siblings at this level are reached that way and
                    // not through NextVisibleNode.
                    treeNode = FindSubNodeParameterProvider(treeNode.FirstNode, treeNode.Level, ref parentId);
                }
                else
                {
                    // Take next node ( submodule ) 
                    treeNode = GetNextNode(treeNode);
                }
            }
            return treeNode;
        }

        /// <summary>
        /// Returns the next node in tree order, whether expanded or not.
        /// </summary>
        private static TreeNode GetNextNode(TreeNode node)
        {
            while (node != null && node.NextNode == null)
            {
                node = node.Parent;
            }
            return node == null ? null : node.NextNode;
        }

        /// <summary>
        /// Records a provider info for a Device or NetworkDeviceModule node. Other data types, and
        /// infos without a provider, are skipped. Dictionary.Add throws on a repeated DeviceID, so
        /// ids must be unique within the subtree and the dictionary must be emptied before each
        /// walk.
        /// </summary>
        private void StoreNodeParameterProvider(BaseNode node, int level, Int32 parentId, Int32 childId)
        {
            Device deviceTag = null;
            NetworkDeviceModule deviceModuleTag = null;

            PconfBaseGridExPresenter.DeviceParameterProviderInfo deviceParameterProviderInfo = null;

            deviceTag = node.Data as Device;
            if (deviceTag != null)
            {
                deviceParameterProviderInfo = new DeviceParameterProviderInfo(
                    deviceTag.DeviceDriverName, deviceTag.Name, deviceTag.ID,
                    parentId, childId, deviceTag.DeviceConfig);
            }
            else
            {
                deviceModuleTag = node.Data as NetworkDeviceModule;
                if (deviceModuleTag != null)
                {
                    deviceParameterProviderInfo = new DeviceParameterProviderInfo(
                        deviceModuleTag.DeviceDriverName, deviceModuleTag.Name, deviceModuleTag.ID,
                        parentId, childId, deviceModuleTag.DeviceModuleConfig);
                }
            }

            if ( (deviceParameterProviderInfo != null) &&
                 (deviceParameterProviderInfo.DeviceParameterProvider != null))
            {
                DeviceParameterProviderInfoDict.Add(
                    deviceParameterProviderInfo.DeviceID, deviceParameterProviderInfo);
            }
        }
        #endregion Private Methods

        #region <PconfGridExPresenter Members>

        /// <summary>
        /// Updates the datagrid to present all informations of the device.
        /// </summary>
        override public void UpdateDataGrid()
        {
            logger.Info("PconfGridExPresenter::UpdateDataGrid");

            // SelectionChanged is not wanted in this context
            view.SelectionChanged -= view_SelectionChanged;

            base.UpdateDataGrid();

            view.SelectionChanged += view_SelectionChanged;

        }

        /// <summary>
        /// Handles the TreeViewSelectionChanged event.
        /// - clears the GridEX view
        /// - collects the parameter providers of the selected subtree
        /// - updates the category list
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.TreeViewEventArgs"/> instance containing the event data.</param>
        override protected void pconfController_TreeViewSelectionChanged(object sender, TreeViewEventArgs e)
        {
            logger.Info(String.Format("PconfGridExPresenter::pconfController_TreeViewSelectionChanged - selected node {0}" , e.Node == null ? null : e.Node.Text));
            
            base.pconfController_TreeViewSelectionChanged(sender, e);

            // Config change events stay unsubscribed while the provider set is emptied and
            // refilled. They are subscribed again once the walk is done.
            SubscribeConfChangeEvent(false);
            // SelectionChanged is not wanted in this context
            view.SelectionChanged -= view_SelectionChanged;
            // Clearing has to come before the walk, because adding an id that is already present
            // throws.
            ClearGridExView();

            view.SelectionChanged += view_SelectionChanged;

            int parentId = 0;
            if (e.Node != null)
            {
                FindSubNodeParameterProvider(e.Node, -1, ref parentId);
            }

            SubscribeConfChangeEvent(true);

            // This runs after the walk, so the categories are built from the new providers.
            UpdateCategoryList();

        }

        override protected void TreeModel_TreeStructureChanged(object sender, TreeStructureChangedEventArgs e)
        {
            // A change in the tree structure replays the current tree selection, so the grid and
            // the provider dictionary are rebuilt from the new tree.
            pconfController_TreeViewSelectionChanged(this, new TreeViewEventArgs(pconfController.PconfTreePresenter.SelectedNode));
        }


        #region PconfGridEXView Events

        /// <summary>
        /// Handles the EditingCell event of the PconfGridEXView.
        /// Check whether the property is still 'inactive'. This is 
        /// required, because we want to avoid 
        /// 
        /// - edit a property, which is currently inactive and
        /// - user modifies state of the property, which causes
        /// - the sender cancelled, but the board receive the value
        ///   
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Janus.Windows.GridEX.EditingCellEventArgs"/> instance containing the event data.</param>
        private void view_GridExEditingCell(object sender, EditingCellEventArgs e)
        {
            // -1 means there is no current device row; the edit then goes ahead without these
            // checks.
            Int32 deviceID = GetCurrentDeviceID();
            if (deviceID != -1)
            {
                IDeviceParameterProvider deviceParameterProvider = DeviceParameterProviderInfoDict[deviceID].DeviceParameterProvider;

                IDeviceParameter deviceParameter = null;
                Boolean result = deviceParameterProvider.TryGetParameter(e.Column.DataMember, out deviceParameter);

                // A column that the device's provider does not supply cannot be edited.
                if (result == false)
                {
                    e.Cancel = true;
                    return;
                }

                if (deviceParameter.StateProvider.State == ParameterState.Inactive)
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Handles the GridExFormattingRow event of the view control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Janus.Windows.GridEX.RowLoadEventArgs"/> instance containing the event data.</param>
        private void view_GridExFormattingRow(object sender, RowLoadEventArgs e)
        {
            logger.Info("PconfGridExPresenter::view_GridExFormattingRow begin");

            Int32 deviceID = GetDeviceID(e.Row);

            if (deviceID != -1)
            {
                IDeviceParameterProvider deviceParameterProvider = DeviceParameterProviderInfoDict[deviceID].DeviceParameterProvider;

                IDeviceParameter deviceParameter = null;
                Boolean result = false;
                foreach (GridEXCell cell in e.Row.Cells)
                {
                    // The device column holds no parameter, so it is never greyed.
                    if (DeviceParameterColHeader.Equals(cell.Column.DataMember) == false)
                    {
                        result = deviceParameterProvider.TryGetParameter(cell.Column.DataMember, out deviceParameter);

                        // A cell whose column the provider lacks gets a grey background.
                        // FormatStyle is created here because it can be null.
                        if (result == false)
                        {
                            if (cell.FormatStyle == null)
                                cell.FormatStyle = new GridEXFormatStyle();
                            
                            // set the color grey to mark a parameter as 'unsupported'
                            cell.FormatStyle.BackColor = System.Drawing.SystemColors.ControlLight;
                        }
                    }
                }
            }
            logger.Info("PconfGridExPresenter::view_GridExFormattingRow end");
        }

        /// <summary>
        /// Handles the SelectionChanged event of the view control.
        /// This event is raised if the selection of the datagrid is changed.
        /// The SelectionChanged event will het configured into the 
        /// PconfGridEXView class.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void view_SelectionChanged(object sender, EventArgs e)
        {
            String message = String.Format("PconfGridExPresenter::view_SelectionChanged");
            logger.Info(message);

            // If no rows are selected, no event is raised.
            IList<Int32> deviceIDs = GetSelectedDeviceIDs();

            if (deviceIDs.Count > 0)
            {
                if (SelectionChanged != null)
                {
                    // According device name and ID
                    String deviceName = String.Empty;
                    Int32 deviceID = -1;

                    // Name and id are filled only for a single selected row. With several rows the
                    // event carries an empty name and -1, while the configs are taken from the
                    // first selected row.
                    if (deviceIDs.Count == 1)
                    {
                        deviceName = DeviceParameterProviderInfoDict[deviceIDs[0]].DeviceName;
                        deviceID = DeviceParameterProviderInfoDict[deviceIDs[0]].DeviceID;
                    }

                    DeviceConfig = DeviceParameterProviderInfoDict[deviceIDs[0]].DeviceConfig;
                    DeviceModuleConfig = DeviceParameterProviderInfoDict[deviceIDs[0]].DeviceModuleConfig;

                    IDeviceParameterProvider deviceParameterProvider = null;
                    List<IDeviceParameterProvider> deviceParameterProviderList = new List<IDeviceParameterProvider>();
                    for (int i = 0; i < deviceIDs.Count; i++)
                    {
                        deviceParameterProvider = DeviceParameterProviderInfoDict[deviceIDs[i]].DeviceParameterProvider;
                        deviceParameterProviderList.Add(deviceParameterProvider);
                    }

                    // The enumerator is created once and handed to every handler.
                    SelectionChangedEventArgs args = new SelectionChangedEventArgs(
                        deviceParameterProviderList.GetEnumerator(), deviceName, deviceID);

                    // Raise event
                    if (SelectionChanged != null)
                    {
                        SelectionChanged(this, args);
                    }
                }
            }
        }

        /// <summary>
        /// Handles the GridExUpdatingCell event of the view control.
        /// New Datamember will be write to DeviceData
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Janus.Windows.GridEX.UpdatingCellEventArgs"/> instance containing the event data.</param>
        private void view_GridExUpdatingCell(object sender, UpdatingCellEventArgs e)
        {
            try
            {
                Int32 deviceID = GetCurrentDeviceID();

                if (deviceID == -1)
                {
                    return;
                }

                IDeviceParameterProvider deviceParameterProvider = DeviceParameterProviderInfoDict[deviceID].DeviceParameterProvider;
            
                // value is what gets written, and e.Value is what the grid shows. The two differ
                // after the parsing below.
                Object value = e.Value;

                IDeviceParameter deviceParameter = deviceParameterProvider.GetParameter(e.Column.DataMember);
                if (deviceParameter.PropertyType == typeof(IPAddress))
                {
                    // A null result means the text is not a valid IP address; the edit is then
                    // cancelled.
                    value = PconfConvert.GetIPAddress(e.Value.ToString());

                    if (value == null)
                    {
                        MessageBox.Show(Resources.IncorrectIPAddressMsg, Resources.MessageBoxErrorCaption,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        e.Cancel = true;
                    }
                }

                if (deviceParameter.PropertyType == typeof(PhysicalAddress))
                {
                    try
                    {
                        // The text is uppercased before parsing, and e.Value is replaced so the
                        // grid shows the converted form.
                        value = PhysicalAddress.Parse(e.Value.ToString().ToUpper());
                        e.Value = PconfConvert.ConvertPhysicalAddressToString(value as PhysicalAddress);
                    }
                    catch (Exception)
                    {
                        MessageBox.Show(Resources.IncorrectMACAddressMsg, Resources.MessageBoxErrorCaption,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        e.Cancel = true;
                    }
                }                    

                if (deviceParameter.PropertyType == typeof(DateTime))
                {
                    try
                    {
                        value = DateTime.Parse(e.Value.ToString());
                        // The grid shows the short date, while the full parsed DateTime is
                        // written.
                        e.Value = ((DateTime)value).ToShortDateString();
                    }
                    catch (Exception)
                    {
                        MessageBox.Show(
                            String.Format(Resources.IncorrectDateTimeMsg, e.Value.ToString()),
                            Resources.MessageBoxErrorCaption,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        e.Cancel = true;
                    }
                }

                // Password parameters are written as UInt64. Text that is not a whole number
                // between 0 and UInt64.MaxValue, such as "-1" or letters, cancels the edit.
                if ((deviceParameter.FormatProvider != null) &&
                    (deviceParameter.FormatProvider.ParameterFormatType == ParameterFormatType.Password))
                {
                    try
                    {
                        value = Convert.ToUInt64(e.Value);
                        e.Value = value;
                    }
                    catch (Exception)
                    {
                        MessageBox.Show(Resources.IncorrectPasswordFormat,
                            Resources.MessageBoxErrorCaption,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        e.Cancel = true;
                    }                     
                }

                // The checks above only set Cancel, so any failed check skips the write.
                if (e.Cancel == false)
                {
                    object[] parameters = new object[3];
                    parameters[0] = deviceParameterProvider;
                    parameters[1] = e.Column.DataMember;
                    parameters[2] = value;

                    // It is required, that invoke runs in the context of the main thread, otherweise
                    // the WaitCursor (Cursors.WaitCursor) will be broken.
                    // setDeviceParameter method sets the DOM values and sets the parameter also
                    // into the client board. For this operation we have to set the mouse cursor
                    // to WAIT and after/before the operation to default again.
                    View.BeginInvoke(new SetDeviceParameterDelegate(SetDeviceParameterImpl), parameters);
                }                
            }
            catch (Exception)
            {
                // Any exception, including a missing dictionary entry or parameter, cancels the
                // edit instead of reaching the grid.
                e.Cancel = true;
            }
        }

        private void SetDeviceParameterImpl(IDeviceParameterProvider parameterProvider, String dataMember, Object objDOMValue)
        {
            SetDeviceParameter(parameterProvider, dataMember, objDOMValue);
        }

        /// <summary>
        /// Handles the PconfPrint event of the view control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void view_PconfPrint(object sender, EventArgs args)
        {
            try
            {
                // The report is sent to the printer set for the "cmdHWView" content view.
                ContentViewControl viewControl = WorkbenchSingleton.PconfController.GetCurrentContentViewControl("cmdHWView");

                PconfReportAConfig config = new PconfReportAConfig(DeviceConfig.Name, viewControl.GridPrintDocument.PrinterSettings.PrinterName);
                PconfRTReportC report = new PconfRTReportC(config, DeviceConfig);

                report.Execute();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, Resources.cptPrintError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Handles the PconfPrintPreview event of the view control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="PrintPreviewEventArgs"/> instance containing the event data.</param>
        private void view_PconfPrintPreview(object sender, PrintPreviewEventArgs args)
        {
            try
            {
                // The preview config has no printer name, and the owner form in args is not used
                // here.
                PconfReportAConfig config = new PconfReportAConfig(DeviceConfig.Name);
                using (PrintPreview preview = new PrintPreview(config, DeviceConfig))
                {
                    preview.ShowDialog();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, Resources.cptPrintError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion <PconfGridEXView Events>


        #region ProjectController Events

        override protected void ProjectContainer_ProjectClosed(object sender, EventArgs e)
        {
            // nothing to do here
        }

        /// <summary>
        /// Called from controller, if an error occurred in the driver dll.
        /// e.g communication error.
        /// </summary>
        /// <param name="message">The message.</param>
        override protected void errorHandler_DeviceParameterProviderErrorEvent(String message)
        {
            base.errorHandler_DeviceParameterProviderErrorEvent(message);
            // The grid is redrawn after a driver error so it shows the provider state that follows
            // the error.
            UpdateDataGrid();
        }

        #endregion ProjectController Events


        #endregion <PconfGridExPresenter Members>
    }
}
