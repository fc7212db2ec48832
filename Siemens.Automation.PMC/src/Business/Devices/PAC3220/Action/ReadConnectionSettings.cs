/*
 * Reads the device's connection settings by passing this action, its logger and the current
 * connection property set to a ReadCommunicationPropertiesStrategy; ConnectionProperties must be
 * assigned before Execute runs.
 */
using log4net;
using log4net.Repository.Hierarchy;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Parameter;
using System;
using System.Reflection;
using Siemens.Automation.PMC.Controls;
using System.Net.NetworkInformation;


namespace Siemens.Automation.PMC.Business.Devices.PAC3220.Action
{
    /// <summary>
    /// Implementation of the device action ReadConnectionSettings
    /// </summary>
    public class ReadConnectionSettings : PAC3220DeviceAction, IConnectionProperties 
    {
        #region constructor

        public ReadConnectionSettings(Device device, String actionText)
            : base(device, actionText)
        {
        }

        #endregion

        #region Property

        /// <summary>
        /// Supplies the property grid set used by the strategy; it is invoked once per Execute
        /// call, so a null delegate fails there.
        /// </summary>
        public Func<PropertyGridProperties> ConnectionProperties
        {
            get;
            set;
        }

        #endregion

        #region Overridden functions

        /// <summary>
        /// execute a block of statements
        /// </summary>
        public override void Execute()
        {
            new ReadCommunicationPropertiesStrategy(this, s_Logger, this.ConnectionProperties()).Execute();
        }

        #endregion

        #region member variables

        /// <summary>
        /// Logger shared by all instances, named after this class.
        /// </summary>
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

    }
    }
