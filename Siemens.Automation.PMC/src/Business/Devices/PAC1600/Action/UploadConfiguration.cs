/*
 * Uploads a configuration by handing all real work to an UploadConfigurationStrategy built in the
 * constructor from this action and the class logger. Execute only forwards to the strategy, and
 * FinalizeAction runs the strategy's finalization before the base class's.
 */
using System;
using log4net;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Business.Properties;



namespace Siemens.Automation.PMC.Business.Devices.PAC1600.Action
{
   public class UploadConfiguration : PAC1600DeviceAction
   {
      #region · Members ·

      private readonly DeviceActionStrategy m_UploadConfigurationStrategy;
      /// <summary>
      /// Static, so every instance logs through one logger named after this class.
      /// </summary>
      private static readonly log4net.ILog s_Logger = LogManager.GetLogger(
         System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

      #endregion

      #region · Ctors ·

      public UploadConfiguration(Device device, String actionText) : base(device, actionText) 
      {
         m_UploadConfigurationStrategy = new UploadConfigurationStrategy(this, s_Logger);
      }
      #endregion

      protected override void FinalizeAction()
      {
         m_UploadConfigurationStrategy.FinalizeAction();
         // The strategy finishes its own work before the base finalization runs.
         base.FinalizeAction();
      }

      public  override void Execute()
      {
         m_UploadConfigurationStrategy.Execute();
      }
   }
}
