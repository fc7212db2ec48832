/*
 * Drives the Powerconfig editing pages by tracking which device or device module is selected in
 * the tree and validating parameter edits. The constructor takes the controller from the workbench
 * singleton, caches its active project container and subscribes to project-closed, tree-selection,
 * error and tree-structure events. Tree selection sets the current device config or device module
 * config and remembers the device driver name. SetDeviceParameter checks a value by briefly
 * assigning it to the parameter, writes it through the provider only if it passes, then raises
 * ConfigurationEdited. Range failures become a message that the nested error handler raises as an
 * event, which by default shows a message box.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Client.Base;
using System.Windows.Forms;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;

namespace Siemens.Automation.PMC.Powerconfig.Base
{
    using Siemens.Automation.PMC.Base.Datatypes.Drivers;
    using Siemens.Automation.PMC.Base.DOM.Framework.Tree;

    /// <summary>
    /// Base class for Powerconfig Presenter
    /// </summary>
    public class PconfBasePresenter : PMC.Client.Base.IPresenter
    {
        /// <summary>
        /// event after editing is done
        /// </summary>
        public event PconfBasePresenter_EditConfigurationEventDelegate ConfigurationEdited;

        /// <summary>
        /// Current project container
        /// </summary>
        protected ProjectContainer activeProjectContainer;

        /// <summary>
        /// Powerconfig controller
        /// </summary>
        protected PconfController pconfController;

        /// <summary>
        /// used to manage error handling
        /// </summary>
        protected DeviceParameterProviderErrorHandler errorHandler;

        /// <summary>
        /// The current displayed device config
        /// </summary>
        protected IDeviceConfig DeviceConfig;

        /// <summary>
        /// The current displayed device module config
        /// </summary>
        protected IDeviceModuleConfig DeviceModuleConfig;

        /// <summary>
        /// Set only when a Device node is selected and its config loads; selecting a module or an
        /// empty node keeps the previous name.
        /// </summary>
        private string curDeviceName; //save cur device name

        public string CurDeviceName
        {
            get { return curDeviceName; }
        }
        /// <summary>
        /// Constructor
        /// </summary>
        public PconfBasePresenter()
        {
            // The "as" cast yields null if the workbench controller is another type, and then the
            // next line throws a NullReferenceException.
            pconfController = WorkbenchSingleton.PconfController as PconfController;
            activeProjectContainer = pconfController.ActiveProjectContainer;

            errorHandler = new DeviceParameterProviderErrorHandler();

            // Subscriptions happen only if the controller already has an active project container;
            // otherwise nothing is registered until Refresh is called.
            RegisterAll();
        }

        /// <summary>
        /// check the validity of value and it's range 
        /// </summary>
        /// <param name="value"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        private bool CheckRange(object value, IDeviceParameter param)
        {
            bool isCorrectRange = false;
            bool isCorrectType = false;
            bool inRange = false;
            string message = string.Empty;
            // Validation works by assigning the candidate to the parameter itself, so the current
            // value is kept here and put back on every path.
            object oldValue = param.Value;

            try
            {
                param.Value = value;

                // The state provider judges the parameter's current Value, which is why the
                // candidate had to be assigned first.
                isCorrectType = param.StateProvider.IsTypeValid();
                inRange = param.StateProvider.IsRangeValid();

                // Restored before any message is built, so the parameter never keeps an unchecked
                // value; the real write happens later through the provider.
                param.Value = oldValue;

                if (isCorrectType && inRange != false)
                {
                    isCorrectRange = true;
                }
                else
                {
                    // Range is a flat array; for intervals, consecutive items form lower and upper
                    // bound pairs.
                    object[] range = param.StateProvider.Range;

                    if (param.StateProvider.RangeType == RangeType.Interval)
                    {
                        // For range {0,10,20,30}: i=0 adds "[0 - 10]", then 2 < 3 adds ", "; i=2
                        // adds "[20 - 30]", then 4 < 3 stops, giving "[0 - 10], [20 - 30]".
                        for (int i = 0; i < range.Length; i += 2)  //pair the range value in interval
                        {
                            message += string.Format("[{0} - {1}]", range[i], range[i + 1]);
                            if (i + 2 < range.Length - 1)
                            {
                                message += ", ";
                            }
                        }
                        message = Resources.PconfBasePresenterErrMsgOutOfRangeTypeInterval + message;
                    }

                    else
                    {

                        // For range {1,2,3} this builds "[1], [2], [3]", with no separator after
                        // the last item.
                        for (int i = 0; i < range.Length; i++)
                        {
                            message += string.Format("[{0}]", range[i]);
                            if (i < range.Length - 1)
                            {
                                message += ", ";
                            }
                        }
                        message = Resources.PconfBasePresenterErrMsgOutOfRangeTypeSimple + message;
                    }

                    // Raises the error event; with RegisterAll done, this reaches
                    // errorHandler_DeviceParameterProviderErrorEvent.
                    errorHandler.Notify(message);
                }
            }
            catch (Exception ex)
            {
                // Any exception, for example from the Value setter, restores the old value and
                // returns false without notifying the user; it is only logged.
                param.Value = oldValue;
                logger.Error("Exception thrown in CheckRange()", ex);
            }

            return isCorrectRange;
        }

        /// <summary>
        /// Sets parameter value.
        /// </summary>
        /// <param name="deviceProvider">Device that supplies the parameter.</param>
        /// <param name="dataMember">Property of dictionary contains the name of the control.</param>
        /// <param name="newValue">New value.</param>
        /// <pubmethod>
        /// <D3Exception/>
        /// </pubmethod>
        public void SetDeviceParameter(IDeviceParameterProvider deviceProvider, string dataMember, object newValue)
        {
            // The parameter is looked up by the same dataMember name that is later passed to
            // SetParameter.
            IDeviceParameter param = deviceProvider.GetParameter(dataMember);
            // If the check fails, the user has already been notified inside CheckRange and the
            // provider is not touched.
            if (CheckRange(newValue, param))
            {
                deviceProvider.SetParameter(dataMember, newValue, errorHandler);
            }
            //update the tree node and page 
            if (ConfigurationEdited != null)
            {
                // Raised even when the value was rejected, and it carries the name of the last
                // selected Device, which may differ from the provider being edited.
                ConfigurationEdited(curDeviceName);
            }
        }

        /// <summary>
        /// Refreshes the data.
        /// </summary>
        /// <remarks>Only changes to newly opened project will be picked up.</remarks>
        /// <pubmethod />
        public void Refresh()
        {
            // Unregistering must come first, because UnRegisterAll detaches ProjectClosed from
            // whichever container is still stored; swapping first would leave a handler on the old
            // project.
            UnRegisterAll();
            activeProjectContainer = pconfController.ActiveProjectContainer;
            RegisterAll();
        }

        /// <summary>
        /// Register listeners, etc.
        /// </summary>
        /// <pubmethod />
        public void RegisterAll()
        {
            // Without a container, none of the four subscriptions are made, including the
            // controller and error-handler ones.
            if (null != activeProjectContainer)
            {
                activeProjectContainer.ProjectClosed += new PMC.Client.Base.ProjectCloseHandler(ProjectContainer_ProjectClosed);
                pconfController.TreeViewSelectionChanged += new System.Windows.Forms.TreeViewEventHandler(pconfController_TreeViewSelectionChanged);
                errorHandler.DeviceParameterProviderErrorEvent += new DeviceParameterProviderError(errorHandler_DeviceParameterProviderErrorEvent);
                // The tree model is reached through the controller's tree presenter, so that
                // presenter must already exist when this runs.
                pconfController.PconfTreePresenter.TreeModel.TreeStructureChanged += new EventHandler<Siemens.Automation.PMC.Base.DOM.Framework.Tree.TreeStructureChangedEventArgs>(TreeModel_TreeStructureChanged);
            }
        }

        /// <summary>
        /// Unregister listeners, etc.
        /// </summary>
        /// <pubmethod />
        public void UnRegisterAll()
        {
            if (null != activeProjectContainer)
            {
                // Removal with a freshly created delegate works because delegates compare equal
                // when they share target and method.
                activeProjectContainer.ProjectClosed -= new PMC.Client.Base.ProjectCloseHandler(ProjectContainer_ProjectClosed);
                pconfController.TreeViewSelectionChanged -= new System.Windows.Forms.TreeViewEventHandler(pconfController_TreeViewSelectionChanged);
                errorHandler.DeviceParameterProviderErrorEvent -= new DeviceParameterProviderError(errorHandler_DeviceParameterProviderErrorEvent);
                pconfController.PconfTreePresenter.TreeModel.TreeStructureChanged -= new EventHandler<Siemens.Automation.PMC.Base.DOM.Framework.Tree.TreeStructureChangedEventArgs>(TreeModel_TreeStructureChanged);
            }
        }

        /// <summary>
        /// Empty hook for subclasses to react when the project closes.
        /// </summary>
        protected virtual void ProjectContainer_ProjectClosed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Empty hook for subclasses to react to changes in the tree's structure.
        /// </summary>
        protected virtual void TreeModel_TreeStructureChanged(object sender, Siemens.Automation.PMC.Base.DOM.Framework.Tree.TreeStructureChangedEventArgs e)
        {
        }

        /// <summary>
        /// Default reaction to validation or provider errors: a modal message box with the shared
        /// error caption.
        /// </summary>
        protected virtual void errorHandler_DeviceParameterProviderErrorEvent(string message)
        {
            MessageBox.Show(message, Resources.MessageBoxErrorCaption);
        }

        /// <summary>
        /// Delegate type of DeviceParameterProviderError
        /// </summary>
        /// <param name="message"></param>
        public delegate void DeviceParameterProviderError(string message);

        /// <summary>
        /// IDeviceParameterProviderErrorHandler
        /// </summary>
        protected class DeviceParameterProviderErrorHandler : IDeviceParameterProviderErrorHandler
        {
            /// <summary>
            /// DeviceParameterProviderError Event
            /// </summary>
            public event DeviceParameterProviderError DeviceParameterProviderErrorEvent;

            /// <summary>
            /// Notify
            /// </summary>
            public void Notify()
            {
            }

            /// <summary>
            /// Notify
            /// </summary>
            /// <param name="message"></param>
            public void Notify(string message)
            {
                // With no subscriber, the message is dropped silently.
                if (null != DeviceParameterProviderErrorEvent)
                {
                    DeviceParameterProviderErrorEvent(message);
                }
            }

        }

        /// <summary>
        /// Helper function to convert localized category names to their non-localized keys
        /// </summary>
        /// <param name="categories"></param>
        /// <param name="localizedCategory"></param>
        /// <returns></returns>
        protected string ConvertLocalizedCategoryToKey(IDictionary<string, string> categories, string localizedCategory)
        {
            // Returns an empty string when no value matches; if several keys share the localized
            // value, the first one in enumeration order wins.
            string result = string.Empty;

            IEnumerator<KeyValuePair<string, string>> en = categories.GetEnumerator();

            while (en.MoveNext())
            {
                if (en.Current.Value == localizedCategory)
                {
                    result = en.Current.Key;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Call CHM file to provide online help for device config
        /// </summary>
        protected void ShowHelp()
        {
            PMC.Base.Util.OnlineHelpInfo onlinehelp = null;
            // With no device config selected, a null help info is passed on to the help manager.
            if (this.DeviceConfig != null)
            {
                onlinehelp = this.DeviceConfig.OnlineHelp();
            }
            PconfHelpManager.Instance().ShowHelp(onlinehelp);
        }

        /// <summary>
        /// Call CHM file to provide online help for pconf parameter provider
        /// </summary>
        /// <param name="category"></param>
        protected void ShowHelp(string category)
        {
            PMC.Base.Util.OnlineHelpInfo onlinehelp = null;
            // Selection sets at most one of the two configs, and the device config is checked
            // first.
            if (this.DeviceConfig != null)
            {
                onlinehelp = this.DeviceConfig.ParameterProvider.OnlineHelp(category);
            }
            else if (this.DeviceModuleConfig != null)
            {
                onlinehelp = this.DeviceModuleConfig.ParameterProvider.OnlineHelp(category);
            }
            PconfHelpManager.Instance().ShowHelp(onlinehelp);
        }

        protected virtual void pconfController_TreeViewSelectionChanged(object sender, TreeViewEventArgs e)
        {
            //reset the current displayed deviceConfig or deviceModuleConfig
            DeviceConfig = null;
            DeviceModuleConfig = null;
            // Every tree node's Tag is expected to hold a BaseNode; with no node selected nothing
            // is shown.
            BaseNode node = e.Node == null ? null : e.Node.Tag as BaseNode;
            // DeviceConfig and DeviceModuleConfig have already been cleared, so an unusable node
            // leaves nothing displayed.
            if (node == null)
                return;
            // node.Data is tested against both types; only the matching branch below runs.
            Device device = node.Data as Device;
            NetworkDeviceModule deviceModule = node.Data as NetworkDeviceModule;
            if (null != device)
            {
                try
                {
                    // If the getter throws, the method returns with DeviceConfig still null and
                    // curDeviceName unchanged.
                    this.DeviceConfig = device.DeviceConfig;
                }
                catch (Exception)
                {
                    logger.Error("Exception thrown in TreeViewSelectionChanged()");
                    return;
                }
                curDeviceName = device.DeviceDriverName;
            }
            else if (null != deviceModule)
            {
                try
                {
                    // If the module is not a DeviceModule, the cast gives null and the property
                    // access throws; the catch logs it and DeviceModuleConfig stays null.
                    this.DeviceModuleConfig = (deviceModule as DeviceModule).DeviceModuleConfig;
                }
                catch (Exception)
                {
                    logger.Error("Exception thrown in TreeViewSelectionChanged()");
                }

            }
        }
        /// <summary>
        /// A single static logger named after the declaring type, PconfBasePresenter, is shared by
        /// all instances and subclasses.
        /// </summary>
        static readonly private log4net.ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    }
}
