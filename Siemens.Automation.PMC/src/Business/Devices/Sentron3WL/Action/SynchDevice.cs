/*
 * Reads each parameter's property byte from the device and turns its access and enable bits into a
 * visibility state on the owning property. Execute walks every parameter-set item and advances the
 * progress bar one step per item. FinalizeAction then lets the device adjust its parameters before
 * the base finalization runs.
 */
using System;
using System.Linq;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;


namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL.Action
{
    class SynchDevice : Sentron3WLDeviceAction
    {
        public SynchDevice(Device device, string actionText)
            : base(device, actionText)
        {
        }

        protected override void FinalizeAction()
        {
            // Adjustment runs before base.FinalizeAction, so the base step sees the updated
            // visibility states.
            Device.AdjustParameter();
            base.FinalizeAction();
        }

        protected override bool Confirmation()
        {
            return StandardConfirmation();
        }

        public override void Execute()
        {
            IParameterSetItem[] items = Device.ParameterSetProperties.GetAll().ToArray();
            // With no items, the method returns before the progress maximum is set.
            if (items.Length < 1) { return; }
            ProgressBarDialog.SetMaximum(items.Length);
            foreach (IParameterSetItem item in items)
            {
                // Only property-byte items that have an IProperty parent and are not filtered out
                // by the supported tags are read; every other item only advances the progress bar.
                if (item is IPropertyByte && item.Parent != null)
                {
                    var property = item.Parent as IProperty;
                    if (property != null && !item.FilteredBySupportedTags())
                    {
                        ushort[] transportvalue;
                        if (ReceiveFromDevice((IAddress)item, out transportvalue))
                        {
                            ((IPropertyByte)item).TransportValue = transportvalue;
                            // Example: the value 0x45 masked with 0x43 gives 0x41, so the property
                            // becomes Readonly. The value 0x02 gives 0x02, which has bit 6 clear,
                            // so the property becomes Unvisible.
                            switch (((IPropertyByte)item).Value & 0x43) //bit 0..1 (access-rights), bit 6 (disabled/enabled)
                            {
                                case 0x40: /* visible and write-enabled    */ property.PropertyByte = PropertyByteProperties.Visible; break;
                                case 0x41: /* visible and write-disabled   */
                                case 0x42: /* visible and write-disabled   */
                                case 0x43: /* visible and write-disabled   */ property.PropertyByte = PropertyByteProperties.Readonly; break;
                                default:   /* invisible by protocol        */ property.PropertyByte = PropertyByteProperties.Unvisible; break;
                            }
                        }
                        else if (Status.Error.Is<TimeoutError>() || Status.Error.Is<NetworkBrokenError>())
                        {
                            // The bar is filled before the break because the break skips the
                            // remaining steps.
                            ProgressBarDialog.SetCurrentProgress(100);
                            break;
                        }
                    }
                }
                // This step runs for skipped items too, so the step count matches the maximum set
                // above.
                ProgressBarDialog.PerformStep(1);
            }
        }
    }
}
