using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls.Cockpits.Security
{
    /// <summary>
    /// Security settings panel of the security cockpit; its logic registers a setter and a value
    /// getter per setting (see SecuritySettingsControl).
    /// </summary>
    public class IPWhitelistingV2 : SecuritySettingsControl
    {
        public void RegisterAction(
            Action<ushort> setIPWhitelistFilter_Enabled_0, Func<ParameterChannelValueChanges> iPWhitelistFilter_Enabled_0,
            Action<ushort> setIPWhitelistFilter_Enabled_1, Func<ParameterChannelValueChanges> iPWhitelistFilter_Enabled_1,
            Action<ushort> setIPWhitelistFilter_Enabled_2, Func<ParameterChannelValueChanges> iPWhitelistFilter_Enabled_2,
            Action<ushort> setIPWhitelistFilter_Enabled_3, Func<ParameterChannelValueChanges> iPWhitelistFilter_Enabled_3,
            Action<ushort> setIPWhitelistFilter_Enabled_4, Func<ParameterChannelValueChanges> iPWhitelistFilter_Enabled_4,
            Action<ushort> setIPWhitelistFilter_Enabled_5, Func<ParameterChannelValueChanges> iPWhitelistFilter_Enabled_5,
            Action<ushort> setIPWhitelistFilter_Enabled_6, Func<ParameterChannelValueChanges> iPWhitelistFilter_Enabled_6,
            Action<ushort> setIPWhitelistFilter_Enabled_7, Func<ParameterChannelValueChanges> iPWhitelistFilter_Enabled_7,
            Action<ushort> setIPWhitelistFilter_Enabled_8, Func<ParameterChannelValueChanges> iPWhitelistFilter_Enabled_8,
            Action<ushort> setIPWhitelistFilter_Enabled_9, Func<ParameterChannelValueChanges> iPWhitelistFilter_Enabled_9,
            Action<ushort> setIPWhitelistFilter_RoleSuperUser_0, Func<ParameterChannelValueChanges> iPWhitelistFilter_RoleSuperUser_0,
            Action<ushort> setIPWhitelistFilter_RoleSuperUser_1, Func<ParameterChannelValueChanges> iPWhitelistFilter_RoleSuperUser_1,
            Action<ushort> setIPWhitelistFilter_RoleSuperUser_2, Func<ParameterChannelValueChanges> iPWhitelistFilter_RoleSuperUser_2,
            Action<ushort> setIPWhitelistFilter_RoleSuperUser_3, Func<ParameterChannelValueChanges> iPWhitelistFilter_RoleSuperUser_3,
            Action<ushort> setIPWhitelistFilter_RoleSuperUser_4, Func<ParameterChannelValueChanges> iPWhitelistFilter_RoleSuperUser_4,
            Action<ushort> setIPWhitelistFilter_RoleSuperUser_5, Func<ParameterChannelValueChanges> iPWhitelistFilter_RoleSuperUser_5,
            Action<ushort> setIPWhitelistFilter_RoleSuperUser_6, Func<ParameterChannelValueChanges> iPWhitelistFilter_RoleSuperUser_6,
            Action<ushort> setIPWhitelistFilter_RoleSuperUser_7, Func<ParameterChannelValueChanges> iPWhitelistFilter_RoleSuperUser_7,
            Action<ushort> setIPWhitelistFilter_RoleSuperUser_8, Func<ParameterChannelValueChanges> iPWhitelistFilter_RoleSuperUser_8,
            Action<ushort> setIPWhitelistFilter_RoleSuperUser_9, Func<ParameterChannelValueChanges> iPWhitelistFilter_RoleSuperUser_9,
            Action<string> setIPWhitelistFilter_IPLowerBound_0, Func<ParameterChannelValueChanges> iPWhitelistFilter_IPLowerBound_0,
            Action<string> setIPWhitelistFilter_IPLowerBound_1, Func<ParameterChannelValueChanges> iPWhitelistFilter_IPLowerBound_1,
            Action<string> setIPWhitelistFilter_IPLowerBound_2, Func<ParameterChannelValueChanges> iPWhitelistFilter_IPLowerBound_2,
            Action<string> setIPWhitelistFilter_IPLowerBound_3, Func<ParameterChannelValueChanges> iPWhitelistFilter_IPLowerBound_3,
            Action<string> setIPWhitelistFilter_IPLowerBound_4, Func<ParameterChannelValueChanges> iPWhitelistFilter_IPLowerBound_4,
            Action<string> setIPWhitelistFilter_IPLowerBound_5, Func<ParameterChannelValueChanges> iPWhitelistFilter_IPLowerBound_5,
            Action<string> setIPWhitelistFilter_IPLowerBound_6, Func<ParameterChannelValueChanges> iPWhitelistFilter_IPLowerBound_6,
            Action<string> setIPWhitelistFilter_IPLowerBound_7, Func<ParameterChannelValueChanges> iPWhitelistFilter_IPLowerBound_7,
            Action<string> setIPWhitelistFilter_IPLowerBound_8, Func<ParameterChannelValueChanges> iPWhitelistFilter_IPLowerBound_8,
            Action<string> setIPWhitelistFilter_IPLowerBound_9, Func<ParameterChannelValueChanges> iPWhitelistFilter_IPLowerBound_9,
            Action<string> setIPWhitelistFilter_IPUpperBound_0, Func<ParameterChannelValueChanges> iPWhitelistFilter_IPUpperBound_0,
            Action<string> setIPWhitelistFilter_IPUpperBound_1, Func<ParameterChannelValueChanges> iPWhitelistFilter_IPUpperBound_1,
            Action<string> setIPWhitelistFilter_IPUpperBound_2, Func<ParameterChannelValueChanges> iPWhitelistFilter_IPUpperBound_2,
            Action<string> setIPWhitelistFilter_IPUpperBound_3, Func<ParameterChannelValueChanges> iPWhitelistFilter_IPUpperBound_3,
            Action<string> setIPWhitelistFilter_IPUpperBound_4, Func<ParameterChannelValueChanges> iPWhitelistFilter_IPUpperBound_4,
            Action<string> setIPWhitelistFilter_IPUpperBound_5, Func<ParameterChannelValueChanges> iPWhitelistFilter_IPUpperBound_5,
            Action<string> setIPWhitelistFilter_IPUpperBound_6, Func<ParameterChannelValueChanges> iPWhitelistFilter_IPUpperBound_6,
            Action<string> setIPWhitelistFilter_IPUpperBound_7, Func<ParameterChannelValueChanges> iPWhitelistFilter_IPUpperBound_7,
            Action<string> setIPWhitelistFilter_IPUpperBound_8, Func<ParameterChannelValueChanges> iPWhitelistFilter_IPUpperBound_8,
            Action<string> setIPWhitelistFilter_IPUpperBound_9, Func<ParameterChannelValueChanges> iPWhitelistFilter_IPUpperBound_9,
            Action<ushort> setIPWhitelistFilter_Enabled_mB0, Func<ParameterChannelValueChanges> iPWhitelistFilter_Enabled_mB0,
            Action<ushort> setIPWhitelistFilter_Enabled_mB1, Func<ParameterChannelValueChanges> iPWhitelistFilter_Enabled_mB1,
            Action<ushort> setIPWhitelistFilter_Enabled_mB2, Func<ParameterChannelValueChanges> iPWhitelistFilter_Enabled_mB2,
            Action<ushort> setIPWhitelistFilter_Enabled_mB3, Func<ParameterChannelValueChanges> iPWhitelistFilter_Enabled_mB3,
            Action<ushort> setIPWhitelistFilter_Enabled_mB4, Func<ParameterChannelValueChanges> iPWhitelistFilter_Enabled_mB4,
            Action<ushort> setIPWhitelistFilter_Enabled_mB5, Func<ParameterChannelValueChanges> iPWhitelistFilter_Enabled_mB5,
            Action<ushort> setIPWhitelistFilter_Enabled_mB6, Func<ParameterChannelValueChanges> iPWhitelistFilter_Enabled_mB6,
            Action<ushort> setIPWhitelistFilter_Enabled_mB7, Func<ParameterChannelValueChanges> iPWhitelistFilter_Enabled_mB7,
            Action<ushort> setIPWhitelistFilter_Enabled_mB8, Func<ParameterChannelValueChanges> iPWhitelistFilter_Enabled_mB8,
            Action<ushort> setIPWhitelistFilter_Enabled_mB9, Func<ParameterChannelValueChanges> iPWhitelistFilter_Enabled_mB9,
            Action<ushort> setIPWhitelistFilter_RoleSuperUser_mB0, Func<ParameterChannelValueChanges> iPWhitelistFilter_RoleSuperUser_mB0,
            Action<ushort> setIPWhitelistFilter_RoleSuperUser_mB1, Func<ParameterChannelValueChanges> iPWhitelistFilter_RoleSuperUser_mB1,
            Action<ushort> setIPWhitelistFilter_RoleSuperUser_mB2, Func<ParameterChannelValueChanges> iPWhitelistFilter_RoleSuperUser_mB2,
            Action<ushort> setIPWhitelistFilter_RoleSuperUser_mB3, Func<ParameterChannelValueChanges> iPWhitelistFilter_RoleSuperUser_mB3,
            Action<ushort> setIPWhitelistFilter_RoleSuperUser_mB4, Func<ParameterChannelValueChanges> iPWhitelistFilter_RoleSuperUser_mB4,
            Action<ushort> setIPWhitelistFilter_RoleSuperUser_mB5, Func<ParameterChannelValueChanges> iPWhitelistFilter_RoleSuperUser_mB5,
            Action<ushort> setIPWhitelistFilter_RoleSuperUser_mB6, Func<ParameterChannelValueChanges> iPWhitelistFilter_RoleSuperUser_mB6,
            Action<ushort> setIPWhitelistFilter_RoleSuperUser_mB7, Func<ParameterChannelValueChanges> iPWhitelistFilter_RoleSuperUser_mB7,
            Action<ushort> setIPWhitelistFilter_RoleSuperUser_mB8, Func<ParameterChannelValueChanges> iPWhitelistFilter_RoleSuperUser_mB8,
            Action<ushort> setIPWhitelistFilter_RoleSuperUser_mB9, Func<ParameterChannelValueChanges> iPWhitelistFilter_RoleSuperUser_mB9,
            Action<string> setIPWhitelistFilter_IPLowerBound_mB0, Func<ParameterChannelValueChanges> iPWhitelistFilter_IPLowerBound_mB0,
            Action<string> setIPWhitelistFilter_IPLowerBound_mB1, Func<ParameterChannelValueChanges> iPWhitelistFilter_IPLowerBound_mB1,
            Action<string> setIPWhitelistFilter_IPLowerBound_mB2, Func<ParameterChannelValueChanges> iPWhitelistFilter_IPLowerBound_mB2,
            Action<string> setIPWhitelistFilter_IPLowerBound_mB3, Func<ParameterChannelValueChanges> iPWhitelistFilter_IPLowerBound_mB3,
            Action<string> setIPWhitelistFilter_IPLowerBound_mB4, Func<ParameterChannelValueChanges> iPWhitelistFilter_IPLowerBound_mB4,
            Action<string> setIPWhitelistFilter_IPLowerBound_mB5, Func<ParameterChannelValueChanges> iPWhitelistFilter_IPLowerBound_mB5,
            Action<string> setIPWhitelistFilter_IPLowerBound_mB6, Func<ParameterChannelValueChanges> iPWhitelistFilter_IPLowerBound_mB6,
            Action<string> setIPWhitelistFilter_IPLowerBound_mB7, Func<ParameterChannelValueChanges> iPWhitelistFilter_IPLowerBound_mB7,
            Action<string> setIPWhitelistFilter_IPLowerBound_mB8, Func<ParameterChannelValueChanges> iPWhitelistFilter_IPLowerBound_mB8,
            Action<string> setIPWhitelistFilter_IPLowerBound_mB9, Func<ParameterChannelValueChanges> iPWhitelistFilter_IPLowerBound_mB9,
            Action<string> setIPWhitelistFilter_IPUpperBound_mB0, Func<ParameterChannelValueChanges> iPWhitelistFilter_IPUpperBound_mB0,
            Action<string> setIPWhitelistFilter_IPUpperBound_mB1, Func<ParameterChannelValueChanges> iPWhitelistFilter_IPUpperBound_mB1,
            Action<string> setIPWhitelistFilter_IPUpperBound_mB2, Func<ParameterChannelValueChanges> iPWhitelistFilter_IPUpperBound_mB2,
            Action<string> setIPWhitelistFilter_IPUpperBound_mB3, Func<ParameterChannelValueChanges> iPWhitelistFilter_IPUpperBound_mB3,
            Action<string> setIPWhitelistFilter_IPUpperBound_mB4, Func<ParameterChannelValueChanges> iPWhitelistFilter_IPUpperBound_mB4,
            Action<string> setIPWhitelistFilter_IPUpperBound_mB5, Func<ParameterChannelValueChanges> iPWhitelistFilter_IPUpperBound_mB5,
            Action<string> setIPWhitelistFilter_IPUpperBound_mB6, Func<ParameterChannelValueChanges> iPWhitelistFilter_IPUpperBound_mB6,
            Action<string> setIPWhitelistFilter_IPUpperBound_mB7, Func<ParameterChannelValueChanges> iPWhitelistFilter_IPUpperBound_mB7,
            Action<string> setIPWhitelistFilter_IPUpperBound_mB8, Func<ParameterChannelValueChanges> iPWhitelistFilter_IPUpperBound_mB8,
            Action<string> setIPWhitelistFilter_IPUpperBound_mB9, Func<ParameterChannelValueChanges> iPWhitelistFilter_IPUpperBound_mB9,
            Func<bool> waitingForUserAction)
        {
            ClearRows();
            AddToggleRow("IPWhitelistFilter_Enabled_0", value => setIPWhitelistFilter_Enabled_0(value), iPWhitelistFilter_Enabled_0);
            AddToggleRow("IPWhitelistFilter_Enabled_1", value => setIPWhitelistFilter_Enabled_1(value), iPWhitelistFilter_Enabled_1);
            AddToggleRow("IPWhitelistFilter_Enabled_2", value => setIPWhitelistFilter_Enabled_2(value), iPWhitelistFilter_Enabled_2);
            AddToggleRow("IPWhitelistFilter_Enabled_3", value => setIPWhitelistFilter_Enabled_3(value), iPWhitelistFilter_Enabled_3);
            AddToggleRow("IPWhitelistFilter_Enabled_4", value => setIPWhitelistFilter_Enabled_4(value), iPWhitelistFilter_Enabled_4);
            AddToggleRow("IPWhitelistFilter_Enabled_5", value => setIPWhitelistFilter_Enabled_5(value), iPWhitelistFilter_Enabled_5);
            AddToggleRow("IPWhitelistFilter_Enabled_6", value => setIPWhitelistFilter_Enabled_6(value), iPWhitelistFilter_Enabled_6);
            AddToggleRow("IPWhitelistFilter_Enabled_7", value => setIPWhitelistFilter_Enabled_7(value), iPWhitelistFilter_Enabled_7);
            AddToggleRow("IPWhitelistFilter_Enabled_8", value => setIPWhitelistFilter_Enabled_8(value), iPWhitelistFilter_Enabled_8);
            AddToggleRow("IPWhitelistFilter_Enabled_9", value => setIPWhitelistFilter_Enabled_9(value), iPWhitelistFilter_Enabled_9);
            AddToggleRow("IPWhitelistFilter_RoleSuperUser_0", value => setIPWhitelistFilter_RoleSuperUser_0(value), iPWhitelistFilter_RoleSuperUser_0);
            AddToggleRow("IPWhitelistFilter_RoleSuperUser_1", value => setIPWhitelistFilter_RoleSuperUser_1(value), iPWhitelistFilter_RoleSuperUser_1);
            AddToggleRow("IPWhitelistFilter_RoleSuperUser_2", value => setIPWhitelistFilter_RoleSuperUser_2(value), iPWhitelistFilter_RoleSuperUser_2);
            AddToggleRow("IPWhitelistFilter_RoleSuperUser_3", value => setIPWhitelistFilter_RoleSuperUser_3(value), iPWhitelistFilter_RoleSuperUser_3);
            AddToggleRow("IPWhitelistFilter_RoleSuperUser_4", value => setIPWhitelistFilter_RoleSuperUser_4(value), iPWhitelistFilter_RoleSuperUser_4);
            AddToggleRow("IPWhitelistFilter_RoleSuperUser_5", value => setIPWhitelistFilter_RoleSuperUser_5(value), iPWhitelistFilter_RoleSuperUser_5);
            AddToggleRow("IPWhitelistFilter_RoleSuperUser_6", value => setIPWhitelistFilter_RoleSuperUser_6(value), iPWhitelistFilter_RoleSuperUser_6);
            AddToggleRow("IPWhitelistFilter_RoleSuperUser_7", value => setIPWhitelistFilter_RoleSuperUser_7(value), iPWhitelistFilter_RoleSuperUser_7);
            AddToggleRow("IPWhitelistFilter_RoleSuperUser_8", value => setIPWhitelistFilter_RoleSuperUser_8(value), iPWhitelistFilter_RoleSuperUser_8);
            AddToggleRow("IPWhitelistFilter_RoleSuperUser_9", value => setIPWhitelistFilter_RoleSuperUser_9(value), iPWhitelistFilter_RoleSuperUser_9);
            AddTextRow("IPWhitelistFilter_IPLowerBound_0", setIPWhitelistFilter_IPLowerBound_0, iPWhitelistFilter_IPLowerBound_0);
            AddTextRow("IPWhitelistFilter_IPLowerBound_1", setIPWhitelistFilter_IPLowerBound_1, iPWhitelistFilter_IPLowerBound_1);
            AddTextRow("IPWhitelistFilter_IPLowerBound_2", setIPWhitelistFilter_IPLowerBound_2, iPWhitelistFilter_IPLowerBound_2);
            AddTextRow("IPWhitelistFilter_IPLowerBound_3", setIPWhitelistFilter_IPLowerBound_3, iPWhitelistFilter_IPLowerBound_3);
            AddTextRow("IPWhitelistFilter_IPLowerBound_4", setIPWhitelistFilter_IPLowerBound_4, iPWhitelistFilter_IPLowerBound_4);
            AddTextRow("IPWhitelistFilter_IPLowerBound_5", setIPWhitelistFilter_IPLowerBound_5, iPWhitelistFilter_IPLowerBound_5);
            AddTextRow("IPWhitelistFilter_IPLowerBound_6", setIPWhitelistFilter_IPLowerBound_6, iPWhitelistFilter_IPLowerBound_6);
            AddTextRow("IPWhitelistFilter_IPLowerBound_7", setIPWhitelistFilter_IPLowerBound_7, iPWhitelistFilter_IPLowerBound_7);
            AddTextRow("IPWhitelistFilter_IPLowerBound_8", setIPWhitelistFilter_IPLowerBound_8, iPWhitelistFilter_IPLowerBound_8);
            AddTextRow("IPWhitelistFilter_IPLowerBound_9", setIPWhitelistFilter_IPLowerBound_9, iPWhitelistFilter_IPLowerBound_9);
            AddTextRow("IPWhitelistFilter_IPUpperBound_0", setIPWhitelistFilter_IPUpperBound_0, iPWhitelistFilter_IPUpperBound_0);
            AddTextRow("IPWhitelistFilter_IPUpperBound_1", setIPWhitelistFilter_IPUpperBound_1, iPWhitelistFilter_IPUpperBound_1);
            AddTextRow("IPWhitelistFilter_IPUpperBound_2", setIPWhitelistFilter_IPUpperBound_2, iPWhitelistFilter_IPUpperBound_2);
            AddTextRow("IPWhitelistFilter_IPUpperBound_3", setIPWhitelistFilter_IPUpperBound_3, iPWhitelistFilter_IPUpperBound_3);
            AddTextRow("IPWhitelistFilter_IPUpperBound_4", setIPWhitelistFilter_IPUpperBound_4, iPWhitelistFilter_IPUpperBound_4);
            AddTextRow("IPWhitelistFilter_IPUpperBound_5", setIPWhitelistFilter_IPUpperBound_5, iPWhitelistFilter_IPUpperBound_5);
            AddTextRow("IPWhitelistFilter_IPUpperBound_6", setIPWhitelistFilter_IPUpperBound_6, iPWhitelistFilter_IPUpperBound_6);
            AddTextRow("IPWhitelistFilter_IPUpperBound_7", setIPWhitelistFilter_IPUpperBound_7, iPWhitelistFilter_IPUpperBound_7);
            AddTextRow("IPWhitelistFilter_IPUpperBound_8", setIPWhitelistFilter_IPUpperBound_8, iPWhitelistFilter_IPUpperBound_8);
            AddTextRow("IPWhitelistFilter_IPUpperBound_9", setIPWhitelistFilter_IPUpperBound_9, iPWhitelistFilter_IPUpperBound_9);
            AddToggleRow("IPWhitelistFilter_Enabled_mB0", value => setIPWhitelistFilter_Enabled_mB0(value), iPWhitelistFilter_Enabled_mB0);
            AddToggleRow("IPWhitelistFilter_Enabled_mB1", value => setIPWhitelistFilter_Enabled_mB1(value), iPWhitelistFilter_Enabled_mB1);
            AddToggleRow("IPWhitelistFilter_Enabled_mB2", value => setIPWhitelistFilter_Enabled_mB2(value), iPWhitelistFilter_Enabled_mB2);
            AddToggleRow("IPWhitelistFilter_Enabled_mB3", value => setIPWhitelistFilter_Enabled_mB3(value), iPWhitelistFilter_Enabled_mB3);
            AddToggleRow("IPWhitelistFilter_Enabled_mB4", value => setIPWhitelistFilter_Enabled_mB4(value), iPWhitelistFilter_Enabled_mB4);
            AddToggleRow("IPWhitelistFilter_Enabled_mB5", value => setIPWhitelistFilter_Enabled_mB5(value), iPWhitelistFilter_Enabled_mB5);
            AddToggleRow("IPWhitelistFilter_Enabled_mB6", value => setIPWhitelistFilter_Enabled_mB6(value), iPWhitelistFilter_Enabled_mB6);
            AddToggleRow("IPWhitelistFilter_Enabled_mB7", value => setIPWhitelistFilter_Enabled_mB7(value), iPWhitelistFilter_Enabled_mB7);
            AddToggleRow("IPWhitelistFilter_Enabled_mB8", value => setIPWhitelistFilter_Enabled_mB8(value), iPWhitelistFilter_Enabled_mB8);
            AddToggleRow("IPWhitelistFilter_Enabled_mB9", value => setIPWhitelistFilter_Enabled_mB9(value), iPWhitelistFilter_Enabled_mB9);
            AddToggleRow("IPWhitelistFilter_RoleSuperUser_mB0", value => setIPWhitelistFilter_RoleSuperUser_mB0(value), iPWhitelistFilter_RoleSuperUser_mB0);
            AddToggleRow("IPWhitelistFilter_RoleSuperUser_mB1", value => setIPWhitelistFilter_RoleSuperUser_mB1(value), iPWhitelistFilter_RoleSuperUser_mB1);
            AddToggleRow("IPWhitelistFilter_RoleSuperUser_mB2", value => setIPWhitelistFilter_RoleSuperUser_mB2(value), iPWhitelistFilter_RoleSuperUser_mB2);
            AddToggleRow("IPWhitelistFilter_RoleSuperUser_mB3", value => setIPWhitelistFilter_RoleSuperUser_mB3(value), iPWhitelistFilter_RoleSuperUser_mB3);
            AddToggleRow("IPWhitelistFilter_RoleSuperUser_mB4", value => setIPWhitelistFilter_RoleSuperUser_mB4(value), iPWhitelistFilter_RoleSuperUser_mB4);
            AddToggleRow("IPWhitelistFilter_RoleSuperUser_mB5", value => setIPWhitelistFilter_RoleSuperUser_mB5(value), iPWhitelistFilter_RoleSuperUser_mB5);
            AddToggleRow("IPWhitelistFilter_RoleSuperUser_mB6", value => setIPWhitelistFilter_RoleSuperUser_mB6(value), iPWhitelistFilter_RoleSuperUser_mB6);
            AddToggleRow("IPWhitelistFilter_RoleSuperUser_mB7", value => setIPWhitelistFilter_RoleSuperUser_mB7(value), iPWhitelistFilter_RoleSuperUser_mB7);
            AddToggleRow("IPWhitelistFilter_RoleSuperUser_mB8", value => setIPWhitelistFilter_RoleSuperUser_mB8(value), iPWhitelistFilter_RoleSuperUser_mB8);
            AddToggleRow("IPWhitelistFilter_RoleSuperUser_mB9", value => setIPWhitelistFilter_RoleSuperUser_mB9(value), iPWhitelistFilter_RoleSuperUser_mB9);
            AddTextRow("IPWhitelistFilter_IPLowerBound_mB0", setIPWhitelistFilter_IPLowerBound_mB0, iPWhitelistFilter_IPLowerBound_mB0);
            AddTextRow("IPWhitelistFilter_IPLowerBound_mB1", setIPWhitelistFilter_IPLowerBound_mB1, iPWhitelistFilter_IPLowerBound_mB1);
            AddTextRow("IPWhitelistFilter_IPLowerBound_mB2", setIPWhitelistFilter_IPLowerBound_mB2, iPWhitelistFilter_IPLowerBound_mB2);
            AddTextRow("IPWhitelistFilter_IPLowerBound_mB3", setIPWhitelistFilter_IPLowerBound_mB3, iPWhitelistFilter_IPLowerBound_mB3);
            AddTextRow("IPWhitelistFilter_IPLowerBound_mB4", setIPWhitelistFilter_IPLowerBound_mB4, iPWhitelistFilter_IPLowerBound_mB4);
            AddTextRow("IPWhitelistFilter_IPLowerBound_mB5", setIPWhitelistFilter_IPLowerBound_mB5, iPWhitelistFilter_IPLowerBound_mB5);
            AddTextRow("IPWhitelistFilter_IPLowerBound_mB6", setIPWhitelistFilter_IPLowerBound_mB6, iPWhitelistFilter_IPLowerBound_mB6);
            AddTextRow("IPWhitelistFilter_IPLowerBound_mB7", setIPWhitelistFilter_IPLowerBound_mB7, iPWhitelistFilter_IPLowerBound_mB7);
            AddTextRow("IPWhitelistFilter_IPLowerBound_mB8", setIPWhitelistFilter_IPLowerBound_mB8, iPWhitelistFilter_IPLowerBound_mB8);
            AddTextRow("IPWhitelistFilter_IPLowerBound_mB9", setIPWhitelistFilter_IPLowerBound_mB9, iPWhitelistFilter_IPLowerBound_mB9);
            AddTextRow("IPWhitelistFilter_IPUpperBound_mB0", setIPWhitelistFilter_IPUpperBound_mB0, iPWhitelistFilter_IPUpperBound_mB0);
            AddTextRow("IPWhitelistFilter_IPUpperBound_mB1", setIPWhitelistFilter_IPUpperBound_mB1, iPWhitelistFilter_IPUpperBound_mB1);
            AddTextRow("IPWhitelistFilter_IPUpperBound_mB2", setIPWhitelistFilter_IPUpperBound_mB2, iPWhitelistFilter_IPUpperBound_mB2);
            AddTextRow("IPWhitelistFilter_IPUpperBound_mB3", setIPWhitelistFilter_IPUpperBound_mB3, iPWhitelistFilter_IPUpperBound_mB3);
            AddTextRow("IPWhitelistFilter_IPUpperBound_mB4", setIPWhitelistFilter_IPUpperBound_mB4, iPWhitelistFilter_IPUpperBound_mB4);
            AddTextRow("IPWhitelistFilter_IPUpperBound_mB5", setIPWhitelistFilter_IPUpperBound_mB5, iPWhitelistFilter_IPUpperBound_mB5);
            AddTextRow("IPWhitelistFilter_IPUpperBound_mB6", setIPWhitelistFilter_IPUpperBound_mB6, iPWhitelistFilter_IPUpperBound_mB6);
            AddTextRow("IPWhitelistFilter_IPUpperBound_mB7", setIPWhitelistFilter_IPUpperBound_mB7, iPWhitelistFilter_IPUpperBound_mB7);
            AddTextRow("IPWhitelistFilter_IPUpperBound_mB8", setIPWhitelistFilter_IPUpperBound_mB8, iPWhitelistFilter_IPUpperBound_mB8);
            AddTextRow("IPWhitelistFilter_IPUpperBound_mB9", setIPWhitelistFilter_IPUpperBound_mB9, iPWhitelistFilter_IPUpperBound_mB9);
            WaitingForUserAction = waitingForUserAction;
        }
    }
}
