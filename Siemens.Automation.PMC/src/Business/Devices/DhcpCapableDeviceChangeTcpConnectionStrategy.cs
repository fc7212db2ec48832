using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Navigation;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Automation.PMC.Business.Devices
{
    /// <summary>
    /// Strategy object that encapsules logic needed to write changed TCP/IP communication parameters to 
    /// devices that are DHCP capable
    /// </summary>
    public class DhcpCapableDeviceChangeTcpConnectionStrategy
    {
        private readonly DeviceAction m_DeviceAction;
        private readonly IChangeConnectionWithCommand m_DeviceActionAsIChangeConnectionWithCommand;
        private readonly IpQueryingStrategy m_IpQueryingStrategy;
        private readonly bool m_UseActivationCommand;

        /// <summary>
        /// Initializes a new instance of the <see cref="DhcpCapableDeviceChangeTcpConnectionStrategy" /> class.
        /// </summary>
        /// <param name="deviceAction">The device action that allows changing the device connection.</param>
        /// <param name="ipQueryingStrategy">The strategy object to find the device in the network to check for a new assigend IP address</param>
        /// <param name="useActivationCommand">
        ///     Specifies whether the activation command should be sent to the device.
        /// </param>
        internal DhcpCapableDeviceChangeTcpConnectionStrategy(DeviceAction deviceAction, IpQueryingStrategy ipQueryingStrategy, bool useActivationCommand = true)
        {
            // Fails early because every later step reads the connection properties through this
            // interface.
            if (!(deviceAction is IChangeConnectionWithCommand))
            {
                throw new ArgumentException("The passed device action must implement IChangeConnectionWithCommand!", nameof(deviceAction));
            }

            m_DeviceAction = deviceAction;
            m_DeviceActionAsIChangeConnectionWithCommand = (IChangeConnectionWithCommand)m_DeviceAction;
            m_IpQueryingStrategy = ipQueryingStrategy;
            m_UseActivationCommand = useActivationCommand;
        }

        /// <summary>
        /// Queries and applies ip to the device action
        /// </summary>
        /// <param name="traceErrorMessage">The trace error message function.</param>
        /// <returns>
        ///   <c>true</c> if the ip was read from the device, <c>false</c> otherwise
        /// </returns>
        private bool QueryAndApplyIp(Func<string> traceErrorMessage)
        {
            // After DHCP is switched on, the old address is no longer valid, so the device is
            // found by a search that does not need its IP.
            if (m_IpQueryingStrategy.TryGetIpWithIpLessSearch(out var ip))
            {

                m_DeviceAction.Device.Handle.Communication.Tcp.HostAddress = HostAddress.FromIpAddress(ip);

                // Make sure that masked IP stays consistent with the value we have now
                PropertyGridProperty prop = m_DeviceActionAsIChangeConnectionWithCommand.ConnectionProperties().First(x => x.Name == "__IPAddress");
                // The property is read-only in the grid. It is unlocked briefly so the found
                // address can be stored, then locked again.
                prop.SetReadOnly(false, false);
                prop.SetValue(prop.PropertyGridProperties, ip.ToString());
                prop.SetReadOnly(true, false);

                return true;
            }

            // traceErrorMessage is called again each time it is used, so it should return the same
            // text on every call.
            if (traceErrorMessage().IsNotNullOrEmpty())
            {
                FeedbackHandler.Show(traceErrorMessage(), "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning);

                FeedbackHandler.Trace(traceErrorMessage,
                    () =>
                    {
                        CommandProcessor.Instance.Do(
                            new CommandMarkItems(new[] { m_DeviceAction.Device.Handle }));
                    },
                    () =>
                    {
                        CommandProcessor.Instance.Do(new CommandSetCurrentItem(
                           new NavigationContext
                           {
                               Handle = m_DeviceAction.Device.Handle,
                               Topic = "Communication"
                           },
                           NavigationCommand.Default)); //mark deviceobject in ProjectTree
                    }, () => TraceMessageType.Error);
            }

            return false;
        }

        private bool IsDhcpOn()
        {
            // DHCP counts as on only when the raw value is exactly 1. A missing property throws
            // here.
            return m_DeviceAction.Device.ParameterSetProperties.Get<IDeviceProperty>("DHCP").Value.ToUInt() == 1;
        }

        private bool ApplyTcpSettings()
        {
            if (IsDhcpOn())
            {
                if (!QueryAndApplyIp(() => Siemens.Automation.PMC.Properties.Resource.ErrorMsgIpLessSearchCannotFindDeviceAfterDhcpOn_CAT_MESSAGE))
                {
                    return false;
                }
            }
            else
            {
                m_DeviceAction.Device.Handle.Communication.Tcp.HostAddress = HostAddress.FromStorageString(GetIpPropertyToApply().Value.ToString());
            }

            // Apply port
            string portFromConnectionProps = GetConnectionProperty("__Port").OldValue.ToString();

            // The port is replaced only if the connection still uses the old port value. A port
            // changed elsewhere in the meantime is kept.
            if (m_DeviceAction.Device.Handle.Communication.Tcp.Port.ToString().Equals(portFromConnectionProps))
            {
                m_DeviceAction.Device.Handle.Communication.Tcp.Port = ushort.Parse(GetConnectionProperty("__Port").Value.ToString());
            }

            return true;
        }

        /// <summary>
        /// Gets the IP property that should be written into the device
        /// </summary>
        /// <returns></returns>
        private PropertyGridProperty GetIpPropertyToApply()
        {
            // PROFINET devices keep the IP under a slot prefix. For example, a module type 4 in
            // Slot1 gives "__Slot1_PROFINET_IPAddress", and a non-PROFINET device gives
            // "__IPAddress".
            string port = m_DeviceAction.Device.Handle.Communication.IsProfinet
                ? (IsThereProfinetModuleInSlot1() ? "__Slot1_PROFINET_" : "__Slot2_PROFINET_")
                : "__";

            string propertyName = $"{port}IPAddress";
            return GetConnectionProperty(propertyName);
        }

        /// <summary>
        /// Gets the connection property with the specified name.
        /// </summary>
        /// <param name="name">The name of the requested property.</param>
        /// <returns></returns>
        private PropertyGridProperty GetConnectionProperty(string name)
        {
            return m_DeviceActionAsIChangeConnectionWithCommand.ConnectionProperties().First(x => x.Name == name);
        }

        private bool IsThereProfinetModuleInSlot1()
        {
            return m_DeviceAction.Device.Handle.Communication.Slot1 == 4;
        }

        private int GetStepValue()
        {
            // Integer division spreads 100 percent over the editable properties. For example, 3
            // editable properties give a step of 33. Zero editable properties throws
            // DivideByZeroException.
            return 100 / m_DeviceActionAsIChangeConnectionWithCommand.ConnectionProperties().Count(property => !property.IsReadOnly);
        }

        /// <summary>
        /// Gets the ip communication parameter properties to send.
        /// </summary>
        private IEnumerable<IDeviceProperty> GetIpCommunicationParameterPropertiesToSend()
        {
            foreach (PropertyGridProperty connProp in m_DeviceActionAsIChangeConnectionWithCommand.ConnectionProperties()
                .Where(property => !(property.IsReadOnly || property.Name == "__DHCP")))
            {
                // Grid names carry leading underscores. For example, "__Subnet" maps to the device
                // property "Subnet".
                IDeviceProperty prop = m_DeviceAction.Device.ParameterSetProperties.Get<IDeviceProperty>(connProp.Name.TrimStart('_'));
                if (prop != null && prop.Active && prop.Parent != null && prop.Parent.Name == "EthernetInterface")
                {
                    yield return prop;
                }
            }

            // DHCP is always yielded, even when null, so the caller must handle a missing
            // property.
            IDeviceProperty dhcpProperty = m_DeviceAction.Device.ParameterSetProperties.Get<IDeviceProperty>("DHCP");

            yield return dhcpProperty;
        }

        /// <summary>
        /// Sends the ip interface parameters.
        /// </summary>
        /// <param name="progress">Progress parameter which is incremented.</param>
        /// <returns>
        ///   <c>true</c> if ip parameters were send, <c>false</c> otherwise
        /// </returns>
        private bool SendIpInterfaceParameters(ref double progress)
        {
            double stepValue = GetStepValue();

            //write all ethernet interface properties
            foreach (IDeviceProperty property in GetIpCommunicationParameterPropertiesToSend())
            {
                if (!m_DeviceAction.SendToDevice(property, new ActionCommand(property.TransportValue)))
                {
                    return false;
                }

                m_DeviceAction.ProgressBarDialog.SetCurrentProgress(progress);
                progress += stepValue;
            }

            // activate communication parameters
            if (m_UseActivationCommand && !m_DeviceAction.SendToDeviceNoResponse(m_DeviceActionAsIChangeConnectionWithCommand.ActiavteChangedIpCommandAddress, m_DeviceActionAsIChangeConnectionWithCommand.ActivateChangedIpCommandData))
            {
                return false;
            }

            // The old connection no longer matches the device, so it is closed before the new
            // address is applied.
            m_DeviceAction.CloseCommunication();
            return true;
        }

        /// <summary>
        /// Order: write the parameters, then resolve and apply the new address, and run the
        /// callback only on success.
        /// </summary>
        internal bool SendAndApplyIpInterfaceParameters(ref double progress, System.Action toDoAfterSettingsApplied)
        {
            if (!SendIpInterfaceParameters(ref progress))
            {
                return false;
            }

            if (ApplyTcpSettings())
            {
                toDoAfterSettingsApplied();
            }
            else
            {
                return false;
            }

            return true;
        }
    }
}
