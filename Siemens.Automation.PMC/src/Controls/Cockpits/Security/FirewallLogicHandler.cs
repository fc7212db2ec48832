/*
 * Fills security-cockpit editors from a parameter item whose property value may differ from its
 * channel value. The editor shows the property value, and the tooltip gets the difference flag
 * plus both values.
 */
using DevExpress.XtraEditors;
using Siemens.Automation.PMC.Business.Devices;
using System;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls.Cockpits.Security
{
    public static class FirewallLogicHandler
    {
        public static void SetContent_TextEdit(ParameterChannelValueChanges item, TextEdit textEdit, SiemensToolTip toolTip, EventHandler eventHandler)
        {
            // The same handler is muted before the text is set and unmuted after it, so the text
            // assignment happens between the two calls.
            textEdit.MuteTextChangeEvent(eventHandler);
            textEdit.Text = item.PropertyTextValue.ToString();
            toolTip.SetContent(textEdit, item.IsDifferent, item.ChannelValue.ToString("0"), item.PropertyValue.ToString("0"));
            textEdit.UnMuteTextChangeEvent(eventHandler);
        }

        public static void SetContent_SecurityToggle(ParameterChannelValueChanges item, SecurityToggle securityToggle, SiemensToolTip toolTip, Device device)
        {
            // Any positive property value turns the toggle on. Zero or a negative value turns it
            // off, and the tooltip's yes/no texts follow the same test.
            securityToggle.IsOn = (item.PropertyValue > 0);
            toolTip.SetContent(securityToggle, item.IsDifferent,
                device.GetDropdownText("DDC_YesNo", item.ChannelValue > 0),
                device.GetDropdownText("DDC_YesNo", item.PropertyValue > 0)
                );
        }
    }
}
