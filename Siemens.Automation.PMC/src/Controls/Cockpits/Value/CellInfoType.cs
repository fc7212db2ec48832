/*
 * Lists the kinds of content a value cell can show: plain or drop-down text, channel text, value,
 * timestamp or LED, property text, value or raw value, a progress bar, and several more
 * specialised value kinds.
 */
using System.Drawing.Design;
using System.Drawing.Text;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Copacabana;
using Siemens.Automation.PMC.Controls.TreeExplorer;
using Siemens.Automation.PMC.Business.Properties;
using log4net;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Controls.Utils;

namespace Siemens.Automation.PMC.Controls.Cockpits.Value
{
    /// <summary>
    /// None comes first, so it is the value 0 that an unset CellInfoType field holds.
    /// </summary>
    public enum CellInfoType
    {
        None,
        CellText,
        CellDropDownText,
        ChannelText,
        ChannelValue,
        ChannelTimestamp,
        ChannelLed,
        ChannelDropDownLed,
        PropertyText,
        PropertyValue,
        ProgressBar,
        PropertyValue3WL10Trigger,
        PropertyValueATC6300Output,
        PropertyValueRaw,
        Channel3x20Led,
        ChannelValue3WA
    };
}
