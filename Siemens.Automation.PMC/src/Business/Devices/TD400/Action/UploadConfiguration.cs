/*
 * Uploads a device's configuration by forwarding Execute and FinalizeAction to a strategy object
 * that shares this class's logger.
 */
using System;
using System.Collections.Concurrent;
using log4net;
using Siemens.Automation.PMC.Common;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.TD400.Action
{
    public class UploadConfiguration : TD400DeviceAction
    {
        private static readonly ILog s_Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private readonly DeviceActionStrategy uploadConfigurationStrategy;

        public UploadConfiguration(Device device, string actionText) : base(device, actionText)
        {
            uploadConfigurationStrategy = new UploadConfigurationStrategy(this, s_Logger);
        }

        public override void Execute()
        {
            uploadConfigurationStrategy.Execute();
        }

        protected override void FinalizeAction()
        {
            // The strategy's finalization runs before the base class's.
            uploadConfigurationStrategy.FinalizeAction();
            base.FinalizeAction();
        }
    }
}
