/*
 * Runs a configuration upload through an UploadConfigurationStrategy created in the constructor
 * and checks order and serial number through UploadDevicePicker. After a run whose Status is not
 * problematic, it copies the connection's Modbus address into the device's ModbusAddress property.
 */
using System.Reflection;
using log4net;
using Siemens.Automation.PMC.Business.Properties;
using System.Windows.Forms;
using System;
using DEA = Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Controls;
using System.ServiceModel.Channels;

namespace Siemens.Automation.PMC.Business.Devices.MCBAFDDEM.Action
{
    public class UploadConfiguration : MCBAFDDEMDeviceAction
    {
        #region private vars
        private static readonly ILog SLogger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly DeviceActionStrategy m_UploadConfigurationStrategy;

        #endregion

        #region Ctor
        public UploadConfiguration(Device device, string actionText)
            : base(device, actionText)
        {
            // One strategy instance serves both Execute and FinalizeAction.
            m_UploadConfigurationStrategy = new UploadConfigurationStrategy(this, SLogger);
        }
        #endregion

        #region  protected members

        /// <summary>
        /// Returns the negation of the picker's Do() result, so true here corresponds to Do()
        /// returning false.
        /// </summary>
        protected override bool VerifyAction(string orderNumber, string serialNumber)
        {
            return !UploadDevicePicker.VerifyUpload(this, orderNumber, serialNumber).Do();
        }

        #region DeviceAction members

        public override void Execute()
        {
            m_UploadConfigurationStrategy.Execute();

            // Runs only when Status is not problematic after the strategy, so a failed upload
            // leaves the property as it was.
            if (!Status.IsProblematic)
            {
                this.Device.ParameterSetProperties.Get<Business.Properties.IProperty>("ModbusAddress").SetValueRaw(this.Device.Handle.Communication.ModbusAddress);
            }
        }

        /// <summary>
        /// The strategy finalizes before the base class does.
        /// </summary>
        protected override void FinalizeAction()
        {
            m_UploadConfigurationStrategy.FinalizeAction();
            base.FinalizeAction();
        }

		#endregion

        #endregion
    }
}
