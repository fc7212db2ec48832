/*
 * Pushes the PC's local date and time to an ATC5300 device over Modbus, writing one field per
 * parameter address. Execute writes the year, month, day, weekday, hour, minute and second in that
 * order, then sends SetDateTimeCmd with value 1. It stops at the first failed write and sets a
 * ModbusExceptionError.
 */
using log4net;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Protocols;
using System;

namespace Siemens.Automation.PMC.Business.Devices.ATC5300.Action
{
    internal class SetDateTime : ATC5300DeviceAction
    {
        public SetDateTime(Device device, string actionText) : base(device, actionText)
        {
        }

        protected override bool Confirmation()
        {
            return StandardConfirmation();
        }

        public override void Execute()
        {
            // The clock is read once so every field comes from the same instant, and a rollover
            // between writes cannot mix values. The year is sent as an offset from 2000 and
            // clamped at 0, so 2024 gives 24 and 1999 gives 0.
            DateTime now = DateTime.Now;

            // to avoid an error, set year first and months second
            if (!SendToDevice(
                Device.ParameterSetProperties.Get<IAddress>("Year"),
                new ActionCommand((ushort)((now.Year - 2000) > 0 ? (now.Year - 2000) : 0))))
            {
                // Returning here means no later field and no SetDateTimeCmd is sent.
                Status.SetError<ModbusExceptionError>(); return;
            }
            if (!SendToDevice(
                Device.ParameterSetProperties.Get<IAddress>("Month"),
                new ActionCommand((ushort)now.Month)))
            {
                Status.SetError<ModbusExceptionError>(); return;
            }
            if (!SendToDevice(
                Device.ParameterSetProperties.Get<IAddress>("Day"),
                new ActionCommand((ushort)now.Day)))
            {
                Status.SetError<ModbusExceptionError>(); return;
            }
            // The .NET DayOfWeek number is sent as is, with Sunday as 0 through Saturday as 6.
            if (!SendToDevice(
                Device.ParameterSetProperties.Get<IAddress>("Weekday"),
                new ActionCommand((ushort)now.DayOfWeek)))
            {
                Status.SetError<ModbusExceptionError>(); return;
            }
            if (!SendToDevice(
                Device.ParameterSetProperties.Get<IAddress>("Hour"),
                new ActionCommand((ushort)now.Hour)))
            {
                Status.SetError<ModbusExceptionError>(); return;
            }
            if (!SendToDevice(
                Device.ParameterSetProperties.Get<IAddress>("Minute"),
                new ActionCommand((ushort)now.Minute)))
            {
                Status.SetError<ModbusExceptionError>(); return;
            }

            // Only the second has a fallback. If the write to the Second address fails, the same
            // value is sent as a Second command tuple, and it is an error only when both fail.
            if (!SendToDevice(
                Device.ParameterSetProperties.Get<IAddress>("Second"),
                new ActionCommand((ushort)now.Second))
                    && !SendToDevice(DeviceCommandFactory.CreateCommandTuple(Device, "Second", (ushort)now.Second)))
            {
                Status.SetError<ModbusExceptionError>(); return;
            }

            // This is reached only after all seven field writes succeed.
            var task = DeviceCommandFactory.CreateCommandTuple(Device, "SetDateTimeCmd", (UInt16)1);
            if (!SendToDevice(task))
            {
                Status.SetError<ModbusExceptionError>(); return;
            }
        }
    }
}
