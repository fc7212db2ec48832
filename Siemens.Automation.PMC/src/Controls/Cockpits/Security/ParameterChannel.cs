/*
 * Pairs a device's offline parameter property with its online runtime channel so the two values
 * can be compared. The constructor picks the channel and property from the device's parameter
 * sets, and Sentron3WA devices get no channel. Online values arrive through OnlineValueReceived
 * only between CheckIn and CheckOut. The offline side is refreshed through SetValue, SetTextValue
 * or the Update methods. Every accepted change raises ValueChanged, and subscribers then read the
 * cached values through Changes.
 */
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.PAC3120;
using Siemens.Automation.PMC.Business.Devices.PAC3220;
using Siemens.Automation.PMC.Business.Devices.Sentron3WA;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Runtime;
using System;

namespace Siemens.Automation.PMC.Controls.Cockpits.Security
{
    public class ParameterChannel
    {
        /// <summary>
        /// Cached offline numeric value, refreshed only by SetValue and UpdateValueFromParameter.
        /// </summary>
        double m_Value;
        /// <summary>
        /// Last valid online value; it stays 0 until a valid channel value arrives.
        /// </summary>
        double m_ChannelValue;
        string m_TextValue = String.Empty;

        IRuntimeInfo m_Channel;
        Business.Properties.IProperty m_Property;
        Device m_Device;


        /// <summary>
        /// Builds a new snapshot on each read, so a snapshot already held by a caller does not
        /// follow later changes.
        /// </summary>
        public ParameterChannelValueChanges Changes
        {
            get
            {
                return new ParameterChannelValueChanges()
                {
                    PropertyValue = m_Value,
                    ChannelValue = m_ChannelValue,
                    PropertyTextValue = m_TextValue
                };
            }
        }

        public IRuntimeInfo Channel { get { return m_Channel; } }

        public Business.Properties.IProperty Property { get { return m_Property; } }

        public event EventHandler<EventArgs> ValueChanged;

        public ParameterChannel(Device device, string channel, string property)
        {
            m_Device = device;
            // Sentron3WA devices get no online channel, so CheckIn and CheckOut do nothing and
            // ChannelValue stays 0; their property is looked up as ICompoundElement.
            if (device is Sentron3WADevice)
            {
                m_Channel = null;
                m_Property = m_Device.ParameterSetProperties.Get<ICompoundElement>(property);

            }
            else
            {
                m_Channel = m_Device.ParameterSetChannels.Get<IRuntimeInfo>(channel);
                // For PAC3220 and PAC3120 devices, only the exact name HarwareWriteProtection is
                // fetched as ICompoundElement; every other property is fetched as IDeviceProperty.
                m_Property = ((device is PAC3220Device || device is PAC3120Device) && (property == "HarwareWriteProtection")) ? m_Device.ParameterSetProperties.Get<ICompoundElement>(property) : m_Device.ParameterSetProperties.Get<IDeviceProperty>(property);
            }
        }

        void OnlineValueReceived(object sender, ChannelValueEventArgs e)
        {
            // Values not marked ValidData are dropped, so the cached online value keeps its last
            // good reading.
            if (e.DataTransfer != DataTransfer.ValidData)
            {
                return;
            }
            // Fires only on a real change: receiving 5.0 and then 5.0 again raises ValueChanged
            // once.
            if (m_ChannelValue != e.Value)
            {
                m_ChannelValue = e.Value;
                OnValueChanged();
            }
        }

        void OnValueChanged()
        {
            // Copies the delegate first, so a handler removed between the null check and the call
            // cannot leave it null.
            EventHandler<EventArgs> handler = ValueChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public void SetValue(double value)
        {
            if(m_Property != null)
            {
                m_Property.Value.SetUnscaledValue(value);
                m_Value = m_Property.Value.ToDouble();
                OnValueChanged();
            }
        }

        public void SetTextValue(string value)
        {
            if(m_Property != null)
            {
                // Reads the text back after writing, so m_TextValue reflects the property's own
                // formatting of the value.
                m_Property.Value.SetUnscaledValue(value);
                m_TextValue = m_Property.Value.ToString();
                OnValueChanged();
            }
        }

        /// <summary>
        /// Re-reads the property without writing to it, and raises ValueChanged even when the value
        /// is unchanged.
        /// </summary>
        public void UpdateValueFromParameter()
        {
            if(m_Property != null)
            {
                m_Value = m_Property.Value.ToDouble();
                OnValueChanged();
            }
        }

        /// <summary>
        /// Text counterpart of UpdateValueFromParameter; it leaves m_Value untouched.
        /// </summary>
        public void UpdateIPValueFromParameter()
        {
            if (m_Property != null)
            {
                m_TextValue = m_Property.Value.ToString();
                OnValueChanged();
            }
        }

        /// <summary>
        /// Until this is called, no online values arrive; pair it with CheckOut, which passes the
        /// same handler.
        /// </summary>
        public void CheckIn()
        {
            if (m_Channel != null)
            {
                m_Channel.CheckIn(OnlineValueReceived);
            }
        }
        
        public void CheckOut()
        {
            if(m_Channel != null)
            {
                m_Channel.CheckOut(OnlineValueReceived);
            }
        }
    }
}
