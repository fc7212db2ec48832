using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Parameter;
using System;
using System.Linq;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3VL.Action
{
    // * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * *

    /// <summary>
    /// This class implements the synching of a device with the upload action of the 3VL device.
    /// </summary>
    internal class SynchDevice : Sentron3VLDeviceAction
    {
        // =======================================================================

        /// <summary>
        /// Initializes a new instance of the SynchDevice class.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="actionText">The action text.</param>
        public SynchDevice(Device device, String actionText)
            : base(device, actionText)
        {
        }


        // =======================================================================

        /// <summary>
        /// This method is always called when the DeviceAction(s) have been ended or uncalled.
        /// </summary>
        protected override void FinalizeAction()
        {
            // Parameters are adjusted after the visibility flags are read, and also when the
            // action is cancelled or never started, because this override always runs.
            this.Device.AdjustParameter();

            base.FinalizeAction();
        }

        /// <summary>
        /// Queries for the execution of the action.
        /// </summary>
        /// <returns>
        /// <c>true</c> if DeviceAction shall be executed; otherwise <c>false</c>.
        /// </returns>
        protected override Boolean Confirmation()
        {
            return ConditionsStillFulfilled() && StandardConfirmation();
        }

        private Boolean ConditionsStillFulfilled()
        {
            // Only devices tagged COM10, COM11 or COM20 can report property bytes; any other
            // device, COM21 included, gets a hardware configuration error.
            if (this.Device.Tags.Contains("COM10") ||
                this.Device.Tags.Contains("COM11") ||
                this.Device.Tags.Contains("COM20"))
            {
                return true;
            }

            Status.SetError<WrongHardwareConfigurationError>();
            return false;
        }

        // =======================================================================

        /// <summary>
        /// Execute this action.
        /// </summary>
        public override void Execute()
        {
            var deviceProperties = this.Device.ParameterSetProperties.GetAll().ToArray();
            // With no properties there is nothing to read, and SetMaximum(0) is never reached.
            if (deviceProperties.Length < 1)
            {
                return;
            }

            // Read the property bytes and set the access state of their parent properties.
            ProgressBarDialog.SetMaximum(deviceProperties.Length);
            
            foreach (var item in deviceProperties)
            {
                // Identify item as IPropertyByte of an IProperty, only
                if (item is IPropertyByte && item.Parent != null)
                {
                    var itemToSet = (item as IPropertyByte).Parent as IProperty;
                    if (itemToSet != null && !item.FilteredBySupportedTags())
                    {
                        UInt16[] raw;
                        if (ReceiveFromDevice(item as IAddress, out raw))
                        {
                            (item as IPropertyByte).TransportValue = raw;
                            // Only bits 0x40 and 0x03 count. Without 0x40 the property is hidden.
                            // 0x40 alone means visible, and 0x40 with either low bit means
                            // read-only. For example, 0xC2 & 0x43 = 0x42, which is read-only.
                            switch ((item as IPropertyByte).Value & 0x43)
                            {
                                case 0x00:
                                case 0x01:
                                case 0x02:
                                case 0x03:
                                    itemToSet.PropertyByte = PropertyByteProperties.Unvisible;
                                    break;
                                case 0x40:
                                    itemToSet.PropertyByte = PropertyByteProperties.Visible;
                                    break;
                                case 0x41:
                                case 0x42:
                                case 0x43:
                                    itemToSet.PropertyByte = PropertyByteProperties.Readonly;
                                    break;
                            }
                        }
                        else if (Status.Error.Is<TimeoutError>() || Status.Error.Is<NetworkBrokenError>())
                        {
                            ProgressBarDialog.SetCurrentProgress(100);
                            return;
                        }
                    }
                }

                ProgressBarDialog.PerformStep(1);
            }


            return;
        }

        // =======================================================================
    }

    // * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * *
}
