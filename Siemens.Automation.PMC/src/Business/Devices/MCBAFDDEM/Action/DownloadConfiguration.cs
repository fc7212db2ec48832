/*
 * Runs a configuration download for this device family. Execute is handed straight to a
 * DownloadConfigurationStrategy built in the constructor, and the confirmation step uses the
 * standard confirmation.
 */
using System;
using System.Reflection;
using log4net;
using Siemens.Automation.PMC.Properties;
using DevExpress.XtraSplashScreen;
using Siemens.Automation.PMC.Business.Devices.PAC3100;
using DevExpress.XtraBars;
using Siemens.Automation.PMC.Common;
using System.Windows.Forms;
using Action = System.Action;
using Siemens.Automation.PMC.Protocols.Parameter;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.MCBAFDDEM.Action
{
    public class DownloadConfiguration : MCBAFDDEMDeviceAction
	{
		#region private vars
        private static readonly ILog SLogger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly DeviceActionStrategy m_DownloadConfigurationStrategy;

		#endregion

        #region Ctor
        public DownloadConfiguration(Device device, string actionText)
            : base(device, actionText)
        {
            // The strategy gets this action, the class logger and RequestTypeEnum.SingleWrite. It
            // is created once and reused by every Execute call.
            m_DownloadConfigurationStrategy = new DownloadConfigurationStrategy(this, SLogger, RequestTypeEnum.SingleWrite);
        }

        #endregion

        #region protected members

        /// <summary>
        /// Defers to StandardConfirmation with no extra checks.
        /// </summary>
        protected override bool Confirmation()
        {
            return StandardConfirmation();
        }

		#region DeviceAction members

        public override void Execute()
        {
            m_DownloadConfigurationStrategy.Execute();
        }

		#endregion

        #endregion
    }
}
