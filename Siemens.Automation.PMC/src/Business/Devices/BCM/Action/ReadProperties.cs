/*
 * Reads a list of addresses from the device, either over HTTP or through the base class path via
 * ReceiveFromDevice, and collects the raw register arrays in Results in the same order as
 * Addresses. The constructor sets it to run silently, without validation, confirmation, progress
 * bar or communication error display. Other BCM actions set Addresses and optionally
 * UseHttpMaster, run it, and then read Results.
 */
namespace Siemens.Automation.PMC.Business.Devices.BCM.Action
{
    using System.Collections.Generic;

    using Siemens.Automation.PMC.Business.Properties;
    using Siemens.Automation.PMC.Protocols;
    using Siemens.Automation.PMC.Protocols.Http;

    public class ReadProperties : BCMDeviceAction
    {
        public List<IAddress> Addresses { get; set; }

        public List<ushort[]> Results { get; private set; }
        /// <summary>
        /// Filled only in HTTP mode, where it keeps the raw response text for each address.
        /// </summary>
        public List<string> ResultStrings { get; private set; }

        public bool UseHttpMaster { get; set; }

        public ReadProperties(Device device, string text) : base(device, text)
        {
            UseHttpMaster = false;
            ValidateDevice = false;
            IsQuiet = true;
            DisableConfirmation = true;
            DisableProgressBar = true;
            DisableCommunicationError = true;
        }

        protected override bool PrepareCommunication()
        {
            if (UseHttpMaster)
            {
                ComInterfaceEnum = ComInterfaceEnum.Http;
                return true;
            }

            return base.PrepareCommunication();
        }

        public override void Execute()
        {
            // Recreated on each run, so values from an earlier run are discarded.
            Results = new List<ushort[]>();
            if (UseHttpMaster)
            {
                ResultStrings = new List<string>();
                foreach (IAddress address in Addresses)
                {
                    // An empty or null response ends the run with the status taken from the call
                    // state; entries read before that point stay in Results.
                    HttpResponse<ushort[]> result = (HttpResponse<ushort[]>)Master.ReadHoldingRegisters(address);
                    if (string.IsNullOrEmpty(result.Response))
                    {
                        Status.SetFromCallStateEnum(result.CallState);
                        return;
                    }
                    // The response text is converted into the shadow property, and that property's
                    // TransportValue becomes the result entry.
                    IDeviceProperty property = ((IDeviceProperty)address).GetShadow<IDeviceProperty>();
                    DeviceProperty.HttpStringToValue(property, result.Response);
                    Results.Add(property.TransportValue);
                    ResultStrings.Add(result.Response);
                }
            }
            else
            {
                foreach (IAddress address in Addresses)
                {
                    ushort[] result;
                    // A single failed read sets Results to null together with a Modbus exception
                    // error, so callers must check for success before indexing Results.
                    if (!ReceiveFromDevice(address, out result))
                    {
                        Results = null;
                        Status.SetError<DeviceActionError.ModbusExceptionError>();
                        return;
                    }
                    Results.Add(result);
                }
            }
        }
    }
}
