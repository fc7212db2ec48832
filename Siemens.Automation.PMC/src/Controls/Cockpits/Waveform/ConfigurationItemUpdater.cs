/*
 * Connects one configuration element to a waveform display. CheckIn and CheckOut pass the same
 * OnValueChanged handler to the element's runtime channel. Each value-change callback is routed
 * through ControlExtensions.Invoke, so the control's OnConfigurationItemChanged receives the
 * element and the event arguments.
 */
using System;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Controls.Cockpits.Waveform
{
    public class ConfigurationItemUpdater
    {
        private readonly WaveformDisplayControl m_Control;
        private readonly Business.Properties.ICompoundElement m_Item;

        /// <summary>
        /// The element is cast on every access, so an element that does not implement IRuntimeInfo
        /// throws InvalidCastException here.
        /// </summary>
        public IRuntimeInfo Channel => (IRuntimeInfo)m_Item;
        public ConfigurationItemUpdater(WaveformDisplayControl control, Business.Properties.ICompoundElement item)
        {
            m_Item = item;
            m_Control = control;
        }

        public void CheckIn()
        {
            Channel.CheckIn(OnValueChanged, false);
        }

        public void CheckOut()
        {
            Channel.CheckOut(OnValueChanged);
        }

        private void OnValueChanged(object sender, Business.Devices.ChannelValueEventArgs e)
        {
            ControlExtensions.Invoke(m_Control, new Action(() => m_Control.OnConfigurationItemChanged(m_Item, e)));
        }
    }
}
