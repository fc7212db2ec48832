/*
 * Display helpers for security values. One shows the online and offline values together in a
 * tooltip. Another turns a device parameter's integer or boolean into its dropdown caption. Others
 * restyle a layout label so that differing values appear bold italic in the different-value
 * colour.
 */
using DevExpress.XtraLayout;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls.Cockpits.Security
{
    public static class SecurityDisplayControlExtensions
    {

        public static void SetContent(this SiemensToolTip tooltip, Control control, bool isShown, String onlineText, String offlineText)
        {
            // The old tooltip is always removed first, so passing false just clears it; true
            // rebuilds the location, the formatted online/offline text and the title.
            tooltip.RemoveToolTip(control);
            if (isShown)
            {
                tooltip.SetSiemensToolTipLocation(control, ToolTipLocationEnum.Control);
                tooltip.SetSiemensToolTipContent(control, String.Format(Resource.OnlineOfflineValues_CAT_MESSAGEDETAILS, onlineText, offlineText));
                tooltip.SetSiemensToolTipTitle(control, Resource.OnlineOfflineValuesTitle);
            }
        }

        public static String GetDropdownText(this Device device, String dropdownName, int value)
        {
            // Finds the named dropdown in the parameter set, then the item whose value member
            // equals the integer as text, e.g. 2 becomes "2".
            return ((DropDownCollection)device.ParameterSet.DictionaryDropDown[dropdownName]).FindItemByValueMember(value.ToString()).Text;
        }
        
        public static String GetDropdownText(this Device device, String dropdownName, bool value)
        {
            // Maps false to 0 and true to 1 before the integer lookup.
            return device.GetDropdownText(dropdownName, Convert.ToInt32(value));
        }

        ///Workaround for DevExpress BaseLayoutItem.Appearance (By default is disableded, wo we can not set directly)
        public static Color GetForeColor(bool isDifferent)
        {
            // Normal item colour when the values match, the different-value colour otherwise.
            return (!isDifferent) ? SiemensColor.PropertyGrid_Item_ForeGround : SiemensColor.PropertyGrid_Different_Value_ForeGround;
        }

        public static Font GetFont(this Font prototype, bool isDifferent)
        {
            // Builds a new Font on each call from the prototype, keeping its family and size:
            // regular when the values match, bold italic when they differ.
            return (!isDifferent) ? new System.Drawing.Font(prototype, FontStyle.Regular) : new System.Drawing.Font(prototype, FontStyle.Bold | FontStyle.Italic);
        }

        public static void SetDifference(this SimpleLabelItem label, bool isDifferent)
        {
            // Derives from the label's current font, so switching back and forth changes only the
            // style and keeps the family and size.
            label.AppearanceItemCaption.Font = label.AppearanceItemCaption.Font.GetFont(isDifferent);
            label.AppearanceItemCaption.ForeColor = GetForeColor(isDifferent);
        }
    }
}
