/*
 * Connects the IP whitelist control to device parameters in two groups,
 * ComProfinet_0_CONF_MODBUSTCP_WHITELIST and ComProfinet_1_CONF_MODBUSTCP_WHITELIST. Each group
 * has ten filter slots, and each slot has an enabled flag, a super-user role flag, a lower IP
 * bound and an upper IP bound, for 80 ParameterChannel fields in all. The constructor first gives
 * the control 80 pairs, each a setter and a change getter, plus one final getter. It then creates
 * the channels, attaches a ValueChanged handler to each, refreshes all 80 from their parameters,
 * sets visibility and subscribes to the device's SecuritySettingsUpdated event. Edits from the
 * control go through a private setter into one channel and then refresh the control. Incoming
 * channel values go through a ValueReceived handler that has the parent's channel checker inspect
 * that channel and then refreshes the control.
 */
using System;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Controls.Cockpits.Security
{
    /// <summary>
    ///   Logic for the Security cockpit Firewall control
    /// </summary>
    public class IPWhitelistingLogicV2 : ISecurityLogic
    {
        #region Member Variables

        /// <summary>
        /// The view this logic drives. It receives the setter and getter delegates in the
        /// constructor. It is refreshed with UpdateControl(true) after every write a setter makes
        /// and after every ValueChanged from any channel.
        /// </summary>
        private readonly IPWhitelistingV2 m_Control;
        /// <summary>
        /// Read only by the ValueReceived handlers, which use it to reach
        /// CockpitFrame.ChannelChecker. No other member touches it.
        /// </summary>
        private readonly SecurityDisplayControl m_Parent;

        /// <summary>
        /// The device every ParameterChannel is built on. It is kept so that Close detaches
        /// OnSecuritySettingsUpdated from the same instance the constructor subscribed to.
        /// </summary>
        private readonly Device m_Device;

        #region Channel Members
        /// <summary>
        /// Enabled flags of the ten server 0 slots. The digit suffix is the slot index and matches
        /// the suffix of the FilterConfigurationFlags_ENABLED parameter in
        /// ComProfinet_0_CONF_MODBUSTCP_WHITELIST that each field is bound to. Although readonly,
        /// these fields are still null while RegisterAction runs, because they are assigned later
        /// in the constructor.
        /// </summary>
        private readonly ParameterChannel m_IPWhitelistFilter_Enabled_0;
        private readonly ParameterChannel m_IPWhitelistFilter_Enabled_1;
        private readonly ParameterChannel m_IPWhitelistFilter_Enabled_2;
        private readonly ParameterChannel m_IPWhitelistFilter_Enabled_3;
        private readonly ParameterChannel m_IPWhitelistFilter_Enabled_4;
        private readonly ParameterChannel m_IPWhitelistFilter_Enabled_5;
        private readonly ParameterChannel m_IPWhitelistFilter_Enabled_6;
        private readonly ParameterChannel m_IPWhitelistFilter_Enabled_7;
        private readonly ParameterChannel m_IPWhitelistFilter_Enabled_8;
        private readonly ParameterChannel m_IPWhitelistFilter_Enabled_9;
        /// <summary>
        /// Super-user role flags of the server 0 slots, bound to
        /// FilterConfigurationFlags_ROLE_SUPER_USER_0 through _9. Like the enabled flags, they are
        /// written as ushort through SetValue and refreshed with UpdateValueFromParameter.
        /// </summary>
        private readonly ParameterChannel m_IPWhitelistFilter_RoleSuperUser_0;
        private readonly ParameterChannel m_IPWhitelistFilter_RoleSuperUser_1;
        private readonly ParameterChannel m_IPWhitelistFilter_RoleSuperUser_2;
        private readonly ParameterChannel m_IPWhitelistFilter_RoleSuperUser_3;
        private readonly ParameterChannel m_IPWhitelistFilter_RoleSuperUser_4;
        private readonly ParameterChannel m_IPWhitelistFilter_RoleSuperUser_5;
        private readonly ParameterChannel m_IPWhitelistFilter_RoleSuperUser_6;
        private readonly ParameterChannel m_IPWhitelistFilter_RoleSuperUser_7;
        private readonly ParameterChannel m_IPWhitelistFilter_RoleSuperUser_8;
        private readonly ParameterChannel m_IPWhitelistFilter_RoleSuperUser_9;
        /// <summary>
        /// Lower IP bounds of the server 0 slots, bound to IPLowerBound_0 through _9. Unlike the
        /// flags, they are written as text with SetTextValue and refreshed with
        /// UpdateIPValueFromParameter.
        /// </summary>
        private readonly ParameterChannel m_IPWhitelistFilter_IPLowerBound_0;
        private readonly ParameterChannel m_IPWhitelistFilter_IPLowerBound_1;
        private readonly ParameterChannel m_IPWhitelistFilter_IPLowerBound_2;
        private readonly ParameterChannel m_IPWhitelistFilter_IPLowerBound_3;
        private readonly ParameterChannel m_IPWhitelistFilter_IPLowerBound_4;
        private readonly ParameterChannel m_IPWhitelistFilter_IPLowerBound_5;
        private readonly ParameterChannel m_IPWhitelistFilter_IPLowerBound_6;
        private readonly ParameterChannel m_IPWhitelistFilter_IPLowerBound_7;
        private readonly ParameterChannel m_IPWhitelistFilter_IPLowerBound_8;
        private readonly ParameterChannel m_IPWhitelistFilter_IPLowerBound_9;
        /// <summary>
        /// Upper IP bounds of the server 0 slots, bound to IPUpperBound_0 through _9 and handled
        /// through the same text and IP-specific paths as the lower bounds.
        /// </summary>
        private readonly ParameterChannel m_IPWhitelistFilter_IPUpperBound_0;
        private readonly ParameterChannel m_IPWhitelistFilter_IPUpperBound_1;
        private readonly ParameterChannel m_IPWhitelistFilter_IPUpperBound_2;
        private readonly ParameterChannel m_IPWhitelistFilter_IPUpperBound_3;
        private readonly ParameterChannel m_IPWhitelistFilter_IPUpperBound_4;
        private readonly ParameterChannel m_IPWhitelistFilter_IPUpperBound_5;
        private readonly ParameterChannel m_IPWhitelistFilter_IPUpperBound_6;
        private readonly ParameterChannel m_IPWhitelistFilter_IPUpperBound_7;
        private readonly ParameterChannel m_IPWhitelistFilter_IPUpperBound_8;
        private readonly ParameterChannel m_IPWhitelistFilter_IPUpperBound_9;
        /// <summary>
        /// Server 1 counterparts of the enabled flags, bound to the
        /// ComProfinet_1_CONF_MODBUSTCP_WHITELIST group. The mB part exists only in these member
        /// names: field mB0 maps to the parameter ending in ENABLED_0, and mB9 maps to ENABLED_9.
        /// </summary>
        private readonly ParameterChannel m_IPWhitelistFilter_Enabled_mB0;
        private readonly ParameterChannel m_IPWhitelistFilter_Enabled_mB1;
        private readonly ParameterChannel m_IPWhitelistFilter_Enabled_mB2;
        private readonly ParameterChannel m_IPWhitelistFilter_Enabled_mB3;
        private readonly ParameterChannel m_IPWhitelistFilter_Enabled_mB4;
        private readonly ParameterChannel m_IPWhitelistFilter_Enabled_mB5;
        private readonly ParameterChannel m_IPWhitelistFilter_Enabled_mB6;
        private readonly ParameterChannel m_IPWhitelistFilter_Enabled_mB7;
        private readonly ParameterChannel m_IPWhitelistFilter_Enabled_mB8;
        private readonly ParameterChannel m_IPWhitelistFilter_Enabled_mB9;
        /// <summary>
        /// Server 1 role flags. mBn is bound to ROLE_SUPER_USER_n of the ComProfinet_1 group.
        /// </summary>
        private readonly ParameterChannel m_IPWhitelistFilter_RoleSuperUser_mB0;
        private readonly ParameterChannel m_IPWhitelistFilter_RoleSuperUser_mB1;
        private readonly ParameterChannel m_IPWhitelistFilter_RoleSuperUser_mB2;
        private readonly ParameterChannel m_IPWhitelistFilter_RoleSuperUser_mB3;
        private readonly ParameterChannel m_IPWhitelistFilter_RoleSuperUser_mB4;
        private readonly ParameterChannel m_IPWhitelistFilter_RoleSuperUser_mB5;
        private readonly ParameterChannel m_IPWhitelistFilter_RoleSuperUser_mB6;
        private readonly ParameterChannel m_IPWhitelistFilter_RoleSuperUser_mB7;
        private readonly ParameterChannel m_IPWhitelistFilter_RoleSuperUser_mB8;
        private readonly ParameterChannel m_IPWhitelistFilter_RoleSuperUser_mB9;
        /// <summary>
        /// Server 1 lower bounds. mBn is bound to IPLowerBound_n of the ComProfinet_1 group.
        /// </summary>
        private readonly ParameterChannel m_IPWhitelistFilter_IPLowerBound_mB0;
        private readonly ParameterChannel m_IPWhitelistFilter_IPLowerBound_mB1;
        private readonly ParameterChannel m_IPWhitelistFilter_IPLowerBound_mB2;
        private readonly ParameterChannel m_IPWhitelistFilter_IPLowerBound_mB3;
        private readonly ParameterChannel m_IPWhitelistFilter_IPLowerBound_mB4;
        private readonly ParameterChannel m_IPWhitelistFilter_IPLowerBound_mB5;
        private readonly ParameterChannel m_IPWhitelistFilter_IPLowerBound_mB6;
        private readonly ParameterChannel m_IPWhitelistFilter_IPLowerBound_mB7;
        private readonly ParameterChannel m_IPWhitelistFilter_IPLowerBound_mB8;
        private readonly ParameterChannel m_IPWhitelistFilter_IPLowerBound_mB9;
        /// <summary>
        /// Server 1 upper bounds. mBn is bound to IPUpperBound_n of the ComProfinet_1 group.
        /// </summary>
        private readonly ParameterChannel m_IPWhitelistFilter_IPUpperBound_mB0;
        private readonly ParameterChannel m_IPWhitelistFilter_IPUpperBound_mB1;
        private readonly ParameterChannel m_IPWhitelistFilter_IPUpperBound_mB2;
        private readonly ParameterChannel m_IPWhitelistFilter_IPUpperBound_mB3;
        private readonly ParameterChannel m_IPWhitelistFilter_IPUpperBound_mB4;
        private readonly ParameterChannel m_IPWhitelistFilter_IPUpperBound_mB5;
        private readonly ParameterChannel m_IPWhitelistFilter_IPUpperBound_mB6;
        private readonly ParameterChannel m_IPWhitelistFilter_IPUpperBound_mB7;
        private readonly ParameterChannel m_IPWhitelistFilter_IPUpperBound_mB8;
        private readonly ParameterChannel m_IPWhitelistFilter_IPUpperBound_mB9;
        #endregion

        #endregion

        /// <summary>
        ///   Initializes a new instance of the <see cref="IPWhitelistingLogicV2" /> class.
        /// </summary>
        public IPWhitelistingLogicV2(SecurityDisplayControl parent, IPWhitelistingV2 control, Device device)
        {
            // The three references are stored first because every delegate handed to the control,
            // and every handler attached later, reads these fields when it runs.
            m_Control = control;
            m_Parent = parent;
            m_Device = device;

            // Passes 161 arguments in a fixed order: for server 0, ten Enabled pairs, then ten
            // RoleSuperUser, ten IPLowerBound and ten IPUpperBound pairs, each pair a setter
            // followed by a getter of that channel's Changes. Server 1 repeats this layout, and a
            // getter that always returns false closes the list. The binding is positional, so
            // adding, dropping or swapping one entry shifts every later slot. The lambdas read the
            // fields only when called, so the control must not invoke them before the channels
            // below are assigned.
            m_Control.RegisterAction(
                //ModbusTCP Server 0
                SetIPWhitelistFilter_Enabled_0,
                () => m_IPWhitelistFilter_Enabled_0.Changes,
                SetIPWhitelistFilter_Enabled_1,
                () => m_IPWhitelistFilter_Enabled_1.Changes,
                SetIPWhitelistFilter_Enabled_2,
                () => m_IPWhitelistFilter_Enabled_2.Changes,
                SetIPWhitelistFilter_Enabled_3,
                () => m_IPWhitelistFilter_Enabled_3.Changes,
                SetIPWhitelistFilter_Enabled_4,
                () => m_IPWhitelistFilter_Enabled_4.Changes,
                SetIPWhitelistFilter_Enabled_5,
                () => m_IPWhitelistFilter_Enabled_5.Changes,
                SetIPWhitelistFilter_Enabled_6,
                () => m_IPWhitelistFilter_Enabled_6.Changes,
                SetIPWhitelistFilter_Enabled_7,
                () => m_IPWhitelistFilter_Enabled_7.Changes,
                SetIPWhitelistFilter_Enabled_8,
                () => m_IPWhitelistFilter_Enabled_8.Changes,
                SetIPWhitelistFilter_Enabled_9,
                () => m_IPWhitelistFilter_Enabled_9.Changes,
                SetIPWhitelistFilter_RoleSuperUser_0,
                () => m_IPWhitelistFilter_RoleSuperUser_0.Changes,
                SetIPWhitelistFilter_RoleSuperUser_1,
                () => m_IPWhitelistFilter_RoleSuperUser_1.Changes,
                SetIPWhitelistFilter_RoleSuperUser_2,
                () => m_IPWhitelistFilter_RoleSuperUser_2.Changes,
                SetIPWhitelistFilter_RoleSuperUser_3,
                () => m_IPWhitelistFilter_RoleSuperUser_3.Changes,
                SetIPWhitelistFilter_RoleSuperUser_4,
                () => m_IPWhitelistFilter_RoleSuperUser_4.Changes,
                SetIPWhitelistFilter_RoleSuperUser_5,
                () => m_IPWhitelistFilter_RoleSuperUser_5.Changes,
                SetIPWhitelistFilter_RoleSuperUser_6,
                () => m_IPWhitelistFilter_RoleSuperUser_6.Changes,
                SetIPWhitelistFilter_RoleSuperUser_7,
                () => m_IPWhitelistFilter_RoleSuperUser_7.Changes,
                SetIPWhitelistFilter_RoleSuperUser_8,
                () => m_IPWhitelistFilter_RoleSuperUser_8.Changes,
                SetIPWhitelistFilter_RoleSuperUser_9,
                () => m_IPWhitelistFilter_RoleSuperUser_9.Changes,
                SetIPWhitelistFilter_IPLowerBound_0,
                () => m_IPWhitelistFilter_IPLowerBound_0.Changes,
                SetIPWhitelistFilter_IPLowerBound_1,
                () => m_IPWhitelistFilter_IPLowerBound_1.Changes,
                SetIPWhitelistFilter_IPLowerBound_2,
                () => m_IPWhitelistFilter_IPLowerBound_2.Changes,
                SetIPWhitelistFilter_IPLowerBound_3,
                () => m_IPWhitelistFilter_IPLowerBound_3.Changes,
                SetIPWhitelistFilter_IPLowerBound_4,
                () => m_IPWhitelistFilter_IPLowerBound_4.Changes,
                SetIPWhitelistFilter_IPLowerBound_5,
                () => m_IPWhitelistFilter_IPLowerBound_5.Changes,
                SetIPWhitelistFilter_IPLowerBound_6,
                () => m_IPWhitelistFilter_IPLowerBound_6.Changes,
                SetIPWhitelistFilter_IPLowerBound_7,
                () => m_IPWhitelistFilter_IPLowerBound_7.Changes,
                SetIPWhitelistFilter_IPLowerBound_8,
                () => m_IPWhitelistFilter_IPLowerBound_8.Changes,
                SetIPWhitelistFilter_IPLowerBound_9,
                () => m_IPWhitelistFilter_IPLowerBound_9.Changes,
                SetIPWhitelistFilter_IPUpperBound_0,
                () => m_IPWhitelistFilter_IPUpperBound_0.Changes,
                SetIPWhitelistFilter_IPUpperBound_1,
                () => m_IPWhitelistFilter_IPUpperBound_1.Changes,
                SetIPWhitelistFilter_IPUpperBound_2,
                () => m_IPWhitelistFilter_IPUpperBound_2.Changes,
                SetIPWhitelistFilter_IPUpperBound_3,
                () => m_IPWhitelistFilter_IPUpperBound_3.Changes,
                SetIPWhitelistFilter_IPUpperBound_4,
                () => m_IPWhitelistFilter_IPUpperBound_4.Changes,
                SetIPWhitelistFilter_IPUpperBound_5,
                () => m_IPWhitelistFilter_IPUpperBound_5.Changes,
                SetIPWhitelistFilter_IPUpperBound_6,
                () => m_IPWhitelistFilter_IPUpperBound_6.Changes,
                SetIPWhitelistFilter_IPUpperBound_7,
                () => m_IPWhitelistFilter_IPUpperBound_7.Changes,
                SetIPWhitelistFilter_IPUpperBound_8,
                () => m_IPWhitelistFilter_IPUpperBound_8.Changes,
                SetIPWhitelistFilter_IPUpperBound_9,
                () => m_IPWhitelistFilter_IPUpperBound_9.Changes,

                //ModbusTCP Server 1
                SetIPWhitelistFilter_Enabled_mB0,
                () => m_IPWhitelistFilter_Enabled_mB0.Changes,
                SetIPWhitelistFilter_Enabled_mB1,
                () => m_IPWhitelistFilter_Enabled_mB1.Changes,
                SetIPWhitelistFilter_Enabled_mB2,
                () => m_IPWhitelistFilter_Enabled_mB2.Changes,
                SetIPWhitelistFilter_Enabled_mB3,
                () => m_IPWhitelistFilter_Enabled_mB3.Changes,
                SetIPWhitelistFilter_Enabled_mB4,
                () => m_IPWhitelistFilter_Enabled_mB4.Changes,
                SetIPWhitelistFilter_Enabled_mB5,
                () => m_IPWhitelistFilter_Enabled_mB5.Changes,
                SetIPWhitelistFilter_Enabled_mB6,
                () => m_IPWhitelistFilter_Enabled_mB6.Changes,
                SetIPWhitelistFilter_Enabled_mB7,
                () => m_IPWhitelistFilter_Enabled_mB7.Changes,
                SetIPWhitelistFilter_Enabled_mB8,
                () => m_IPWhitelistFilter_Enabled_mB8.Changes,
                SetIPWhitelistFilter_Enabled_mB9,
                () => m_IPWhitelistFilter_Enabled_mB9.Changes,
                SetIPWhitelistFilter_RoleSuperUser_mB0,
                () => m_IPWhitelistFilter_RoleSuperUser_mB0.Changes,
                SetIPWhitelistFilter_RoleSuperUser_mB1,
                () => m_IPWhitelistFilter_RoleSuperUser_mB1.Changes,
                SetIPWhitelistFilter_RoleSuperUser_mB2,
                () => m_IPWhitelistFilter_RoleSuperUser_mB2.Changes,
                SetIPWhitelistFilter_RoleSuperUser_mB3,
                () => m_IPWhitelistFilter_RoleSuperUser_mB3.Changes,
                SetIPWhitelistFilter_RoleSuperUser_mB4,
                () => m_IPWhitelistFilter_RoleSuperUser_mB4.Changes,
                SetIPWhitelistFilter_RoleSuperUser_mB5,
                () => m_IPWhitelistFilter_RoleSuperUser_mB5.Changes,
                SetIPWhitelistFilter_RoleSuperUser_mB6,
                () => m_IPWhitelistFilter_RoleSuperUser_mB6.Changes,
                SetIPWhitelistFilter_RoleSuperUser_mB7,
                () => m_IPWhitelistFilter_RoleSuperUser_mB7.Changes,
                SetIPWhitelistFilter_RoleSuperUser_mB8,
                () => m_IPWhitelistFilter_RoleSuperUser_mB8.Changes,
                SetIPWhitelistFilter_RoleSuperUser_mB9,
                () => m_IPWhitelistFilter_RoleSuperUser_mB9.Changes,
                SetIPWhitelistFilter_IPLowerBound_mB0,
                () => m_IPWhitelistFilter_IPLowerBound_mB0.Changes,
                SetIPWhitelistFilter_IPLowerBound_mB1,
                () => m_IPWhitelistFilter_IPLowerBound_mB1.Changes,
                SetIPWhitelistFilter_IPLowerBound_mB2,
                () => m_IPWhitelistFilter_IPLowerBound_mB2.Changes,
                SetIPWhitelistFilter_IPLowerBound_mB3,
                () => m_IPWhitelistFilter_IPLowerBound_mB3.Changes,
                SetIPWhitelistFilter_IPLowerBound_mB4,
                () => m_IPWhitelistFilter_IPLowerBound_mB4.Changes,
                SetIPWhitelistFilter_IPLowerBound_mB5,
                () => m_IPWhitelistFilter_IPLowerBound_mB5.Changes,
                SetIPWhitelistFilter_IPLowerBound_mB6,
                () => m_IPWhitelistFilter_IPLowerBound_mB6.Changes,
                SetIPWhitelistFilter_IPLowerBound_mB7,
                () => m_IPWhitelistFilter_IPLowerBound_mB7.Changes,
                SetIPWhitelistFilter_IPLowerBound_mB8,
                () => m_IPWhitelistFilter_IPLowerBound_mB8.Changes,
                SetIPWhitelistFilter_IPLowerBound_mB9,
                () => m_IPWhitelistFilter_IPLowerBound_mB9.Changes,
                SetIPWhitelistFilter_IPUpperBound_mB0,
                () => m_IPWhitelistFilter_IPUpperBound_mB0.Changes,
                SetIPWhitelistFilter_IPUpperBound_mB1,
                () => m_IPWhitelistFilter_IPUpperBound_mB1.Changes,
                SetIPWhitelistFilter_IPUpperBound_mB2,
                () => m_IPWhitelistFilter_IPUpperBound_mB2.Changes,
                SetIPWhitelistFilter_IPUpperBound_mB3,
                () => m_IPWhitelistFilter_IPUpperBound_mB3.Changes,
                SetIPWhitelistFilter_IPUpperBound_mB4,
                () => m_IPWhitelistFilter_IPUpperBound_mB4.Changes,
                SetIPWhitelistFilter_IPUpperBound_mB5,
                () => m_IPWhitelistFilter_IPUpperBound_mB5.Changes,
                SetIPWhitelistFilter_IPUpperBound_mB6,
                () => m_IPWhitelistFilter_IPUpperBound_mB6.Changes,
                SetIPWhitelistFilter_IPUpperBound_mB7,
                () => m_IPWhitelistFilter_IPUpperBound_mB7.Changes,
                SetIPWhitelistFilter_IPUpperBound_mB8,
                () => m_IPWhitelistFilter_IPUpperBound_mB8.Changes,
                SetIPWhitelistFilter_IPUpperBound_mB9,
                () => m_IPWhitelistFilter_IPUpperBound_mB9.Changes,

                () => false);

            #region Action Members Assignment
            //ModbusTCP Server 0
            m_IPWhitelistFilter_Enabled_0 = new ParameterChannel(
                device,
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST_FilterConfigurationFlags_ENABLED_0");
            // Server 0 channels are built on the shared device with the group name and a per-slot
            // parameter name. Each one gets its ValueReceived handler immediately, before any
            // value is read, so no refresh happens while a channel is unobserved. This line wires
            // slot 0's enabled flag.
            m_IPWhitelistFilter_Enabled_0.ValueChanged += IPWhitelistFilter_Enabled_0ValueReceived;

            // Slot 1's enabled flag. The same create-then-subscribe pair repeats for slots 2 to 9,
            // and each handler is named after the field it watches.
            m_IPWhitelistFilter_Enabled_1 = new ParameterChannel(
                device,
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST_FilterConfigurationFlags_ENABLED_1");
            m_IPWhitelistFilter_Enabled_1.ValueChanged += IPWhitelistFilter_Enabled_1ValueReceived;

            m_IPWhitelistFilter_Enabled_2 = new ParameterChannel(
                device,
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST_FilterConfigurationFlags_ENABLED_2");
            m_IPWhitelistFilter_Enabled_2.ValueChanged += IPWhitelistFilter_Enabled_2ValueReceived;

            m_IPWhitelistFilter_Enabled_3 = new ParameterChannel(
                device,
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST_FilterConfigurationFlags_ENABLED_3");
            m_IPWhitelistFilter_Enabled_3.ValueChanged += IPWhitelistFilter_Enabled_3ValueReceived;

            m_IPWhitelistFilter_Enabled_4 = new ParameterChannel(
                device,
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST_FilterConfigurationFlags_ENABLED_4");
            m_IPWhitelistFilter_Enabled_4.ValueChanged += IPWhitelistFilter_Enabled_4ValueReceived;

            m_IPWhitelistFilter_Enabled_5 = new ParameterChannel(
                device,
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST_FilterConfigurationFlags_ENABLED_5");
            m_IPWhitelistFilter_Enabled_5.ValueChanged += IPWhitelistFilter_Enabled_5ValueReceived;

            m_IPWhitelistFilter_Enabled_6 = new ParameterChannel(
                device,
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST_FilterConfigurationFlags_ENABLED_6");
            m_IPWhitelistFilter_Enabled_6.ValueChanged += IPWhitelistFilter_Enabled_6ValueReceived;

            m_IPWhitelistFilter_Enabled_7 = new ParameterChannel(
                device,
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST_FilterConfigurationFlags_ENABLED_7");
            m_IPWhitelistFilter_Enabled_7.ValueChanged += IPWhitelistFilter_Enabled_7ValueReceived;

            m_IPWhitelistFilter_Enabled_8 = new ParameterChannel(
                device,
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST_FilterConfigurationFlags_ENABLED_8");
            m_IPWhitelistFilter_Enabled_8.ValueChanged += IPWhitelistFilter_Enabled_8ValueReceived;

            m_IPWhitelistFilter_Enabled_9 = new ParameterChannel(
                device,
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST_FilterConfigurationFlags_ENABLED_9");
            m_IPWhitelistFilter_Enabled_9.ValueChanged += IPWhitelistFilter_Enabled_9ValueReceived;

            // The role flags sit in the same group and under the same FilterConfigurationFlags
            // prefix as the enabled flags, with ROLE_SUPER_USER_n in place of ENABLED_n.
            m_IPWhitelistFilter_RoleSuperUser_0 = new ParameterChannel(
                device,
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST_FilterConfigurationFlags_ROLE_SUPER_USER_0");
            m_IPWhitelistFilter_RoleSuperUser_0.ValueChanged += IPWhitelistFilter_RoleSuperUser_0ValueReceived;

            m_IPWhitelistFilter_RoleSuperUser_1 = new ParameterChannel(
                device,
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST_FilterConfigurationFlags_ROLE_SUPER_USER_1");
            m_IPWhitelistFilter_RoleSuperUser_1.ValueChanged += IPWhitelistFilter_RoleSuperUser_1ValueReceived;

            m_IPWhitelistFilter_RoleSuperUser_2 = new ParameterChannel(
                device,
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST_FilterConfigurationFlags_ROLE_SUPER_USER_2");
            m_IPWhitelistFilter_RoleSuperUser_2.ValueChanged += IPWhitelistFilter_RoleSuperUser_2ValueReceived;

            m_IPWhitelistFilter_RoleSuperUser_3 = new ParameterChannel(
                device,
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST_FilterConfigurationFlags_ROLE_SUPER_USER_3");
            m_IPWhitelistFilter_RoleSuperUser_3.ValueChanged += IPWhitelistFilter_RoleSuperUser_3ValueReceived;

            m_IPWhitelistFilter_RoleSuperUser_4 = new ParameterChannel(
                device,
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST_FilterConfigurationFlags_ROLE_SUPER_USER_4");
            m_IPWhitelistFilter_RoleSuperUser_4.ValueChanged += IPWhitelistFilter_RoleSuperUser_4ValueReceived;

            m_IPWhitelistFilter_RoleSuperUser_5 = new ParameterChannel(
                device,
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST_FilterConfigurationFlags_ROLE_SUPER_USER_5");
            m_IPWhitelistFilter_RoleSuperUser_5.ValueChanged += IPWhitelistFilter_RoleSuperUser_5ValueReceived;

            m_IPWhitelistFilter_RoleSuperUser_6 = new ParameterChannel(
                device,
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST_FilterConfigurationFlags_ROLE_SUPER_USER_6");
            m_IPWhitelistFilter_RoleSuperUser_6.ValueChanged += IPWhitelistFilter_RoleSuperUser_6ValueReceived;

            m_IPWhitelistFilter_RoleSuperUser_7 = new ParameterChannel(
                device,
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST_FilterConfigurationFlags_ROLE_SUPER_USER_7");
            m_IPWhitelistFilter_RoleSuperUser_7.ValueChanged += IPWhitelistFilter_RoleSuperUser_7ValueReceived;

            m_IPWhitelistFilter_RoleSuperUser_8 = new ParameterChannel(
                device,
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST_FilterConfigurationFlags_ROLE_SUPER_USER_8");
            m_IPWhitelistFilter_RoleSuperUser_8.ValueChanged += IPWhitelistFilter_RoleSuperUser_8ValueReceived;

            m_IPWhitelistFilter_RoleSuperUser_9 = new ParameterChannel(
                device,
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST_FilterConfigurationFlags_ROLE_SUPER_USER_9");
            m_IPWhitelistFilter_RoleSuperUser_9.ValueChanged += IPWhitelistFilter_RoleSuperUser_9ValueReceived;

            // The bounds are separate parameters, IPLowerBound_n and IPUpperBound_n, outside
            // FilterConfigurationFlags. Their channels are later refreshed with
            // UpdateIPValueFromParameter, not with the flag method.
            m_IPWhitelistFilter_IPLowerBound_0 = new ParameterChannel(
                device,
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST_IPLowerBound_0");
            m_IPWhitelistFilter_IPLowerBound_0.ValueChanged += IPWhitelistFilter_IPLowerBound_0ValueReceived;

            m_IPWhitelistFilter_IPLowerBound_1 = new ParameterChannel(
                device,
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST_IPLowerBound_1");
            m_IPWhitelistFilter_IPLowerBound_1.ValueChanged += IPWhitelistFilter_IPLowerBound_1ValueReceived;

            m_IPWhitelistFilter_IPLowerBound_2 = new ParameterChannel(
                device,
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST_IPLowerBound_2");
            m_IPWhitelistFilter_IPLowerBound_2.ValueChanged += IPWhitelistFilter_IPLowerBound_2ValueReceived;

            m_IPWhitelistFilter_IPLowerBound_3 = new ParameterChannel(
                device,
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST_IPLowerBound_3");
            m_IPWhitelistFilter_IPLowerBound_3.ValueChanged += IPWhitelistFilter_IPLowerBound_3ValueReceived;

            m_IPWhitelistFilter_IPLowerBound_4 = new ParameterChannel(
                device,
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST_IPLowerBound_4");
            m_IPWhitelistFilter_IPLowerBound_4.ValueChanged += IPWhitelistFilter_IPLowerBound_4ValueReceived;

            m_IPWhitelistFilter_IPLowerBound_5 = new ParameterChannel(
                device,
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST_IPLowerBound_5");
            m_IPWhitelistFilter_IPLowerBound_5.ValueChanged += IPWhitelistFilter_IPLowerBound_5ValueReceived;

            m_IPWhitelistFilter_IPLowerBound_6 = new ParameterChannel(
                device,
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST_IPLowerBound_6");
            m_IPWhitelistFilter_IPLowerBound_6.ValueChanged += IPWhitelistFilter_IPLowerBound_6ValueReceived;

            m_IPWhitelistFilter_IPLowerBound_7 = new ParameterChannel(
                device,
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST_IPLowerBound_7");
            m_IPWhitelistFilter_IPLowerBound_7.ValueChanged += IPWhitelistFilter_IPLowerBound_7ValueReceived;

            m_IPWhitelistFilter_IPLowerBound_8 = new ParameterChannel(
                device,
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST_IPLowerBound_8");
            m_IPWhitelistFilter_IPLowerBound_8.ValueChanged += IPWhitelistFilter_IPLowerBound_8ValueReceived;

            m_IPWhitelistFilter_IPLowerBound_9 = new ParameterChannel(
                device,
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST_IPLowerBound_9");
            m_IPWhitelistFilter_IPLowerBound_9.ValueChanged += IPWhitelistFilter_IPLowerBound_9ValueReceived;

            // Upper bounds for server 0, slots 0 to 9, built the same way as the lower bounds.
            m_IPWhitelistFilter_IPUpperBound_0 = new ParameterChannel(
                device,
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST_IPUpperBound_0");
            m_IPWhitelistFilter_IPUpperBound_0.ValueChanged += IPWhitelistFilter_IPUpperBound_0ValueReceived;

            m_IPWhitelistFilter_IPUpperBound_1 = new ParameterChannel(
                device,
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST_IPUpperBound_1");
            m_IPWhitelistFilter_IPUpperBound_1.ValueChanged += IPWhitelistFilter_IPUpperBound_1ValueReceived;

            m_IPWhitelistFilter_IPUpperBound_2 = new ParameterChannel(
                device,
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST_IPUpperBound_2");
            m_IPWhitelistFilter_IPUpperBound_2.ValueChanged += IPWhitelistFilter_IPUpperBound_2ValueReceived;

            m_IPWhitelistFilter_IPUpperBound_3 = new ParameterChannel(
                device,
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST_IPUpperBound_3");
            m_IPWhitelistFilter_IPUpperBound_3.ValueChanged += IPWhitelistFilter_IPUpperBound_3ValueReceived;

            m_IPWhitelistFilter_IPUpperBound_4 = new ParameterChannel(
                device,
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST_IPUpperBound_4");
            m_IPWhitelistFilter_IPUpperBound_4.ValueChanged += IPWhitelistFilter_IPUpperBound_4ValueReceived;

            m_IPWhitelistFilter_IPUpperBound_5 = new ParameterChannel(
                device,
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST_IPUpperBound_5");
            m_IPWhitelistFilter_IPUpperBound_5.ValueChanged += IPWhitelistFilter_IPUpperBound_5ValueReceived;

            m_IPWhitelistFilter_IPUpperBound_6 = new ParameterChannel(
                device,
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST_IPUpperBound_6");
            m_IPWhitelistFilter_IPUpperBound_6.ValueChanged += IPWhitelistFilter_IPUpperBound_6ValueReceived;

            m_IPWhitelistFilter_IPUpperBound_7 = new ParameterChannel(
                device,
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST_IPUpperBound_7");
            m_IPWhitelistFilter_IPUpperBound_7.ValueChanged += IPWhitelistFilter_IPUpperBound_7ValueReceived;

            m_IPWhitelistFilter_IPUpperBound_8 = new ParameterChannel(
                device,
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST_IPUpperBound_8");
            m_IPWhitelistFilter_IPUpperBound_8.ValueChanged += IPWhitelistFilter_IPUpperBound_8ValueReceived;

            m_IPWhitelistFilter_IPUpperBound_9 = new ParameterChannel(
                device,
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_0_CONF_MODBUSTCP_WHITELIST_IPUpperBound_9");
            m_IPWhitelistFilter_IPUpperBound_9.ValueChanged += IPWhitelistFilter_IPUpperBound_9ValueReceived;

            //ModbusTCP Server 1
            m_IPWhitelistFilter_Enabled_mB0 = new ParameterChannel(
                device,
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST_FilterConfigurationFlags_ENABLED_0");
            // Server 1 channels repeat the server 0 layout in the
            // ComProfinet_1_CONF_MODBUSTCP_WHITELIST group. The field mBn takes the parameter
            // ending in _n; for example, m_IPWhitelistFilter_Enabled_mB0 reads
            // ComProfinet_1_CONF_MODBUSTCP_WHITELIST_FilterConfigurationFlags_ENABLED_0.
            m_IPWhitelistFilter_Enabled_mB0.ValueChanged += IPWhitelistFilter_Enabled_mB0ValueReceived;

            m_IPWhitelistFilter_Enabled_mB1 = new ParameterChannel(
                device,
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST_FilterConfigurationFlags_ENABLED_1");
            m_IPWhitelistFilter_Enabled_mB1.ValueChanged += IPWhitelistFilter_Enabled_mB1ValueReceived;

            m_IPWhitelistFilter_Enabled_mB2 = new ParameterChannel(
                device,
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST_FilterConfigurationFlags_ENABLED_2");
            m_IPWhitelistFilter_Enabled_mB2.ValueChanged += IPWhitelistFilter_Enabled_mB2ValueReceived;

            m_IPWhitelistFilter_Enabled_mB3 = new ParameterChannel(
                device,
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST_FilterConfigurationFlags_ENABLED_3");
            m_IPWhitelistFilter_Enabled_mB3.ValueChanged += IPWhitelistFilter_Enabled_mB3ValueReceived;

            m_IPWhitelistFilter_Enabled_mB4 = new ParameterChannel(
                device,
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST_FilterConfigurationFlags_ENABLED_4");
            m_IPWhitelistFilter_Enabled_mB4.ValueChanged += IPWhitelistFilter_Enabled_mB4ValueReceived;

            m_IPWhitelistFilter_Enabled_mB5 = new ParameterChannel(
                device,
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST_FilterConfigurationFlags_ENABLED_5");
            m_IPWhitelistFilter_Enabled_mB5.ValueChanged += IPWhitelistFilter_Enabled_mB5ValueReceived;

            m_IPWhitelistFilter_Enabled_mB6 = new ParameterChannel(
                device,
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST_FilterConfigurationFlags_ENABLED_6");
            m_IPWhitelistFilter_Enabled_mB6.ValueChanged += IPWhitelistFilter_Enabled_mB6ValueReceived;

            m_IPWhitelistFilter_Enabled_mB7 = new ParameterChannel(
                device,
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST_FilterConfigurationFlags_ENABLED_7");
            m_IPWhitelistFilter_Enabled_mB7.ValueChanged += IPWhitelistFilter_Enabled_mB7ValueReceived;

            m_IPWhitelistFilter_Enabled_mB8 = new ParameterChannel(
                device,
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST_FilterConfigurationFlags_ENABLED_8");
            m_IPWhitelistFilter_Enabled_mB8.ValueChanged += IPWhitelistFilter_Enabled_mB8ValueReceived;

            m_IPWhitelistFilter_Enabled_mB9 = new ParameterChannel(
                device,
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST_FilterConfigurationFlags_ENABLED_9");
            m_IPWhitelistFilter_Enabled_mB9.ValueChanged += IPWhitelistFilter_Enabled_mB9ValueReceived;

            // Server 1 role flags, bound to ROLE_SUPER_USER_0 through _9 of the ComProfinet_1
            // group.
            m_IPWhitelistFilter_RoleSuperUser_mB0 = new ParameterChannel(
                device,
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST_FilterConfigurationFlags_ROLE_SUPER_USER_0");
            m_IPWhitelistFilter_RoleSuperUser_mB0.ValueChanged += IPWhitelistFilter_RoleSuperUser_mB0ValueReceived;

            m_IPWhitelistFilter_RoleSuperUser_mB1 = new ParameterChannel(
                device,
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST_FilterConfigurationFlags_ROLE_SUPER_USER_1");
            m_IPWhitelistFilter_RoleSuperUser_mB1.ValueChanged += IPWhitelistFilter_RoleSuperUser_mB1ValueReceived;

            m_IPWhitelistFilter_RoleSuperUser_mB2 = new ParameterChannel(
                device,
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST_FilterConfigurationFlags_ROLE_SUPER_USER_2");
            m_IPWhitelistFilter_RoleSuperUser_mB2.ValueChanged += IPWhitelistFilter_RoleSuperUser_mB2ValueReceived;

            m_IPWhitelistFilter_RoleSuperUser_mB3 = new ParameterChannel(
                device,
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST_FilterConfigurationFlags_ROLE_SUPER_USER_3");
            m_IPWhitelistFilter_RoleSuperUser_mB3.ValueChanged += IPWhitelistFilter_RoleSuperUser_mB3ValueReceived;

            m_IPWhitelistFilter_RoleSuperUser_mB4 = new ParameterChannel(
                device,
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST_FilterConfigurationFlags_ROLE_SUPER_USER_4");
            m_IPWhitelistFilter_RoleSuperUser_mB4.ValueChanged += IPWhitelistFilter_RoleSuperUser_mB4ValueReceived;

            m_IPWhitelistFilter_RoleSuperUser_mB5 = new ParameterChannel(
                device,
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST_FilterConfigurationFlags_ROLE_SUPER_USER_5");
            m_IPWhitelistFilter_RoleSuperUser_mB5.ValueChanged += IPWhitelistFilter_RoleSuperUser_mB5ValueReceived;

            m_IPWhitelistFilter_RoleSuperUser_mB6 = new ParameterChannel(
                device,
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST_FilterConfigurationFlags_ROLE_SUPER_USER_6");
            m_IPWhitelistFilter_RoleSuperUser_mB6.ValueChanged += IPWhitelistFilter_RoleSuperUser_mB6ValueReceived;

            m_IPWhitelistFilter_RoleSuperUser_mB7 = new ParameterChannel(
                device,
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST_FilterConfigurationFlags_ROLE_SUPER_USER_7");
            m_IPWhitelistFilter_RoleSuperUser_mB7.ValueChanged += IPWhitelistFilter_RoleSuperUser_mB7ValueReceived;

            m_IPWhitelistFilter_RoleSuperUser_mB8 = new ParameterChannel(
                device,
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST_FilterConfigurationFlags_ROLE_SUPER_USER_8");
            m_IPWhitelistFilter_RoleSuperUser_mB8.ValueChanged += IPWhitelistFilter_RoleSuperUser_mB8ValueReceived;

            m_IPWhitelistFilter_RoleSuperUser_mB9 = new ParameterChannel(
                device,
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST_FilterConfigurationFlags_ROLE_SUPER_USER_9");
            m_IPWhitelistFilter_RoleSuperUser_mB9.ValueChanged += IPWhitelistFilter_RoleSuperUser_mB9ValueReceived;

            // Server 1 lower bounds, bound to IPLowerBound_0 through _9 of the ComProfinet_1
            // group.
            m_IPWhitelistFilter_IPLowerBound_mB0 = new ParameterChannel(
                device,
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST_IPLowerBound_0");
            m_IPWhitelistFilter_IPLowerBound_mB0.ValueChanged += IPWhitelistFilter_IPLowerBound_mB0ValueReceived;

            m_IPWhitelistFilter_IPLowerBound_mB1 = new ParameterChannel(
                device,
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST_IPLowerBound_1");
            m_IPWhitelistFilter_IPLowerBound_mB1.ValueChanged += IPWhitelistFilter_IPLowerBound_mB1ValueReceived;

            m_IPWhitelistFilter_IPLowerBound_mB2 = new ParameterChannel(
                device,
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST_IPLowerBound_2");
            m_IPWhitelistFilter_IPLowerBound_mB2.ValueChanged += IPWhitelistFilter_IPLowerBound_mB2ValueReceived;

            m_IPWhitelistFilter_IPLowerBound_mB3 = new ParameterChannel(
                device,
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST_IPLowerBound_3");
            m_IPWhitelistFilter_IPLowerBound_mB3.ValueChanged += IPWhitelistFilter_IPLowerBound_mB3ValueReceived;

            m_IPWhitelistFilter_IPLowerBound_mB4 = new ParameterChannel(
                device,
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST_IPLowerBound_4");
            m_IPWhitelistFilter_IPLowerBound_mB4.ValueChanged += IPWhitelistFilter_IPLowerBound_mB4ValueReceived;

            m_IPWhitelistFilter_IPLowerBound_mB5 = new ParameterChannel(
                device,
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST_IPLowerBound_5");
            m_IPWhitelistFilter_IPLowerBound_mB5.ValueChanged += IPWhitelistFilter_IPLowerBound_mB5ValueReceived;

            m_IPWhitelistFilter_IPLowerBound_mB6 = new ParameterChannel(
                device,
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST_IPLowerBound_6");
            m_IPWhitelistFilter_IPLowerBound_mB6.ValueChanged += IPWhitelistFilter_IPLowerBound_mB6ValueReceived;

            m_IPWhitelistFilter_IPLowerBound_mB7 = new ParameterChannel(
                device,
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST_IPLowerBound_7");
            m_IPWhitelistFilter_IPLowerBound_mB7.ValueChanged += IPWhitelistFilter_IPLowerBound_mB7ValueReceived;

            m_IPWhitelistFilter_IPLowerBound_mB8 = new ParameterChannel(
                device,
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST_IPLowerBound_8");
            m_IPWhitelistFilter_IPLowerBound_mB8.ValueChanged += IPWhitelistFilter_IPLowerBound_mB8ValueReceived;

            m_IPWhitelistFilter_IPLowerBound_mB9 = new ParameterChannel(
                device,
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST_IPLowerBound_9");
            m_IPWhitelistFilter_IPLowerBound_mB9.ValueChanged += IPWhitelistFilter_IPLowerBound_mB9ValueReceived;

            // Server 1 upper bounds, bound to IPUpperBound_0 through _9 of the ComProfinet_1
            // group.
            m_IPWhitelistFilter_IPUpperBound_mB0 = new ParameterChannel(
                device,
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST_IPUpperBound_0");
            m_IPWhitelistFilter_IPUpperBound_mB0.ValueChanged += IPWhitelistFilter_IPUpperBound_mB0ValueReceived;

            m_IPWhitelistFilter_IPUpperBound_mB1 = new ParameterChannel(
                device,
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST_IPUpperBound_1");
            m_IPWhitelistFilter_IPUpperBound_mB1.ValueChanged += IPWhitelistFilter_IPUpperBound_mB1ValueReceived;

            m_IPWhitelistFilter_IPUpperBound_mB2 = new ParameterChannel(
                device,
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST_IPUpperBound_2");
            m_IPWhitelistFilter_IPUpperBound_mB2.ValueChanged += IPWhitelistFilter_IPUpperBound_mB2ValueReceived;

            m_IPWhitelistFilter_IPUpperBound_mB3 = new ParameterChannel(
                device,
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST_IPUpperBound_3");
            m_IPWhitelistFilter_IPUpperBound_mB3.ValueChanged += IPWhitelistFilter_IPUpperBound_mB3ValueReceived;

            m_IPWhitelistFilter_IPUpperBound_mB4 = new ParameterChannel(
                device,
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST_IPUpperBound_4");
            m_IPWhitelistFilter_IPUpperBound_mB4.ValueChanged += IPWhitelistFilter_IPUpperBound_mB4ValueReceived;

            m_IPWhitelistFilter_IPUpperBound_mB5 = new ParameterChannel(
                device,
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST_IPUpperBound_5");
            m_IPWhitelistFilter_IPUpperBound_mB5.ValueChanged += IPWhitelistFilter_IPUpperBound_mB5ValueReceived;

            m_IPWhitelistFilter_IPUpperBound_mB6 = new ParameterChannel(
                device,
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST_IPUpperBound_6");
            m_IPWhitelistFilter_IPUpperBound_mB6.ValueChanged += IPWhitelistFilter_IPUpperBound_mB6ValueReceived;

            m_IPWhitelistFilter_IPUpperBound_mB7 = new ParameterChannel(
                device,
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST_IPUpperBound_7");
            m_IPWhitelistFilter_IPUpperBound_mB7.ValueChanged += IPWhitelistFilter_IPUpperBound_mB7ValueReceived;

            m_IPWhitelistFilter_IPUpperBound_mB8 = new ParameterChannel(
                device,
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST_IPUpperBound_8");
            m_IPWhitelistFilter_IPUpperBound_mB8.ValueChanged += IPWhitelistFilter_IPUpperBound_mB8ValueReceived;

            m_IPWhitelistFilter_IPUpperBound_mB9 = new ParameterChannel(
                device,
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST",
                "ComProfinet_1_CONF_MODBUSTCP_WHITELIST_IPUpperBound_9");
            m_IPWhitelistFilter_IPUpperBound_mB9.ValueChanged += IPWhitelistFilter_IPUpperBound_mB9ValueReceived;

            // The initial load starts only after all 80 channels exist and carry their handlers.
            // Any ValueChanged raised during the load therefore reaches a handler whose channel
            // field is already set. Flag channels use UpdateValueFromParameter.
            m_IPWhitelistFilter_Enabled_0.UpdateValueFromParameter();
            m_IPWhitelistFilter_Enabled_1.UpdateValueFromParameter();
            m_IPWhitelistFilter_Enabled_2.UpdateValueFromParameter();
            m_IPWhitelistFilter_Enabled_3.UpdateValueFromParameter();
            m_IPWhitelistFilter_Enabled_4.UpdateValueFromParameter();
            m_IPWhitelistFilter_Enabled_5.UpdateValueFromParameter();
            m_IPWhitelistFilter_Enabled_6.UpdateValueFromParameter();
            m_IPWhitelistFilter_Enabled_7.UpdateValueFromParameter();
            m_IPWhitelistFilter_Enabled_8.UpdateValueFromParameter();
            m_IPWhitelistFilter_Enabled_9.UpdateValueFromParameter();
            m_IPWhitelistFilter_RoleSuperUser_0.UpdateValueFromParameter();
            m_IPWhitelistFilter_RoleSuperUser_1.UpdateValueFromParameter();
            m_IPWhitelistFilter_RoleSuperUser_2.UpdateValueFromParameter();
            m_IPWhitelistFilter_RoleSuperUser_3.UpdateValueFromParameter();
            m_IPWhitelistFilter_RoleSuperUser_4.UpdateValueFromParameter();
            m_IPWhitelistFilter_RoleSuperUser_5.UpdateValueFromParameter();
            m_IPWhitelistFilter_RoleSuperUser_6.UpdateValueFromParameter();
            m_IPWhitelistFilter_RoleSuperUser_7.UpdateValueFromParameter();
            m_IPWhitelistFilter_RoleSuperUser_8.UpdateValueFromParameter();
            m_IPWhitelistFilter_RoleSuperUser_9.UpdateValueFromParameter();
            // Bound channels use UpdateIPValueFromParameter, which matches the SetTextValue path
            // their setters write through.
            m_IPWhitelistFilter_IPLowerBound_0.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPLowerBound_1.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPLowerBound_2.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPLowerBound_3.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPLowerBound_4.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPLowerBound_5.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPLowerBound_6.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPLowerBound_7.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPLowerBound_8.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPLowerBound_9.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPUpperBound_0.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPUpperBound_1.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPUpperBound_2.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPUpperBound_3.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPUpperBound_4.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPUpperBound_5.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPUpperBound_6.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPUpperBound_7.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPUpperBound_8.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPUpperBound_9.UpdateIPValueFromParameter();
            // Server 1 follows the same order as server 0: enabled flags, then role flags, then
            // the two bound sets.
            m_IPWhitelistFilter_Enabled_mB0.UpdateValueFromParameter();
            m_IPWhitelistFilter_Enabled_mB1.UpdateValueFromParameter();
            m_IPWhitelistFilter_Enabled_mB2.UpdateValueFromParameter();
            m_IPWhitelistFilter_Enabled_mB3.UpdateValueFromParameter();
            m_IPWhitelistFilter_Enabled_mB4.UpdateValueFromParameter();
            m_IPWhitelistFilter_Enabled_mB5.UpdateValueFromParameter();
            m_IPWhitelistFilter_Enabled_mB6.UpdateValueFromParameter();
            m_IPWhitelistFilter_Enabled_mB7.UpdateValueFromParameter();
            m_IPWhitelistFilter_Enabled_mB8.UpdateValueFromParameter();
            m_IPWhitelistFilter_Enabled_mB9.UpdateValueFromParameter();
            m_IPWhitelistFilter_RoleSuperUser_mB0.UpdateValueFromParameter();
            m_IPWhitelistFilter_RoleSuperUser_mB1.UpdateValueFromParameter();
            m_IPWhitelistFilter_RoleSuperUser_mB2.UpdateValueFromParameter();
            m_IPWhitelistFilter_RoleSuperUser_mB3.UpdateValueFromParameter();
            m_IPWhitelistFilter_RoleSuperUser_mB4.UpdateValueFromParameter();
            m_IPWhitelistFilter_RoleSuperUser_mB5.UpdateValueFromParameter();
            m_IPWhitelistFilter_RoleSuperUser_mB6.UpdateValueFromParameter();
            m_IPWhitelistFilter_RoleSuperUser_mB7.UpdateValueFromParameter();
            m_IPWhitelistFilter_RoleSuperUser_mB8.UpdateValueFromParameter();
            m_IPWhitelistFilter_RoleSuperUser_mB9.UpdateValueFromParameter();
            // Server 1 bounds also use the IP-specific read.
            m_IPWhitelistFilter_IPLowerBound_mB0.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPLowerBound_mB1.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPLowerBound_mB2.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPLowerBound_mB3.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPLowerBound_mB4.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPLowerBound_mB5.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPLowerBound_mB6.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPLowerBound_mB7.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPLowerBound_mB8.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPLowerBound_mB9.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPUpperBound_mB0.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPUpperBound_mB1.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPUpperBound_mB2.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPUpperBound_mB3.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPUpperBound_mB4.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPUpperBound_mB5.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPUpperBound_mB6.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPUpperBound_mB7.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPUpperBound_mB8.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPUpperBound_mB9.UpdateIPValueFromParameter();
            #endregion

            // Initial visibility comes from the static Runtime.Runtime.Running state. After this,
            // only RuntimeModeChanged changes visibility.
            m_Control.SetVisibility(Runtime.Runtime.Running);

            // Subscribed last, so a settings update can never start a re-read before every channel
            // has been created. Close removes this handler.
            m_Device.SecuritySettingsUpdated += OnSecuritySettingsUpdated;
        }

        /// <summary>
        /// Raised by the device's SecuritySettingsUpdated event. It refreshes all 80 channels with
        /// the same two update methods as the constructor. Here the calls are grouped by property
        /// across both servers (enabled, role, lower, upper), not server by server. A channel added
        /// to the class must be added here and to the constructor's initial load, or it will not
        /// follow settings updates.
        /// </summary>
        private void OnSecuritySettingsUpdated(object o, EventArgs eventArgs)
        {
            // Enabled flags of server 0, then server 1, all through the plain flag update.
            m_IPWhitelistFilter_Enabled_0.UpdateValueFromParameter();
            m_IPWhitelistFilter_Enabled_1.UpdateValueFromParameter();
            m_IPWhitelistFilter_Enabled_2.UpdateValueFromParameter();
            m_IPWhitelistFilter_Enabled_3.UpdateValueFromParameter();
            m_IPWhitelistFilter_Enabled_4.UpdateValueFromParameter();
            m_IPWhitelistFilter_Enabled_5.UpdateValueFromParameter();
            m_IPWhitelistFilter_Enabled_6.UpdateValueFromParameter();
            m_IPWhitelistFilter_Enabled_7.UpdateValueFromParameter();
            m_IPWhitelistFilter_Enabled_8.UpdateValueFromParameter();
            m_IPWhitelistFilter_Enabled_9.UpdateValueFromParameter();
            m_IPWhitelistFilter_Enabled_mB0.UpdateValueFromParameter();
            m_IPWhitelistFilter_Enabled_mB1.UpdateValueFromParameter();
            m_IPWhitelistFilter_Enabled_mB2.UpdateValueFromParameter();
            m_IPWhitelistFilter_Enabled_mB3.UpdateValueFromParameter();
            m_IPWhitelistFilter_Enabled_mB4.UpdateValueFromParameter();
            m_IPWhitelistFilter_Enabled_mB5.UpdateValueFromParameter();
            m_IPWhitelistFilter_Enabled_mB6.UpdateValueFromParameter();
            m_IPWhitelistFilter_Enabled_mB7.UpdateValueFromParameter();
            m_IPWhitelistFilter_Enabled_mB8.UpdateValueFromParameter();
            m_IPWhitelistFilter_Enabled_mB9.UpdateValueFromParameter();
            // Role flags of both servers, read the same way as the enabled flags.
            m_IPWhitelistFilter_RoleSuperUser_0.UpdateValueFromParameter();
            m_IPWhitelistFilter_RoleSuperUser_1.UpdateValueFromParameter();
            m_IPWhitelistFilter_RoleSuperUser_2.UpdateValueFromParameter();
            m_IPWhitelistFilter_RoleSuperUser_3.UpdateValueFromParameter();
            m_IPWhitelistFilter_RoleSuperUser_4.UpdateValueFromParameter();
            m_IPWhitelistFilter_RoleSuperUser_5.UpdateValueFromParameter();
            m_IPWhitelistFilter_RoleSuperUser_6.UpdateValueFromParameter();
            m_IPWhitelistFilter_RoleSuperUser_7.UpdateValueFromParameter();
            m_IPWhitelistFilter_RoleSuperUser_8.UpdateValueFromParameter();
            m_IPWhitelistFilter_RoleSuperUser_9.UpdateValueFromParameter();
            m_IPWhitelistFilter_RoleSuperUser_mB0.UpdateValueFromParameter();
            m_IPWhitelistFilter_RoleSuperUser_mB1.UpdateValueFromParameter();
            m_IPWhitelistFilter_RoleSuperUser_mB2.UpdateValueFromParameter();
            m_IPWhitelistFilter_RoleSuperUser_mB3.UpdateValueFromParameter();
            m_IPWhitelistFilter_RoleSuperUser_mB4.UpdateValueFromParameter();
            m_IPWhitelistFilter_RoleSuperUser_mB5.UpdateValueFromParameter();
            m_IPWhitelistFilter_RoleSuperUser_mB6.UpdateValueFromParameter();
            m_IPWhitelistFilter_RoleSuperUser_mB7.UpdateValueFromParameter();
            m_IPWhitelistFilter_RoleSuperUser_mB8.UpdateValueFromParameter();
            m_IPWhitelistFilter_RoleSuperUser_mB9.UpdateValueFromParameter();
            // Lower bounds of both servers, through the IP-specific update.
            m_IPWhitelistFilter_IPLowerBound_0.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPLowerBound_1.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPLowerBound_2.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPLowerBound_3.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPLowerBound_4.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPLowerBound_5.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPLowerBound_6.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPLowerBound_7.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPLowerBound_8.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPLowerBound_9.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPLowerBound_mB0.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPLowerBound_mB1.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPLowerBound_mB2.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPLowerBound_mB3.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPLowerBound_mB4.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPLowerBound_mB5.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPLowerBound_mB6.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPLowerBound_mB7.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPLowerBound_mB8.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPLowerBound_mB9.UpdateIPValueFromParameter();
            // Upper bounds of both servers, through the IP-specific update.
            m_IPWhitelistFilter_IPUpperBound_0.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPUpperBound_1.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPUpperBound_2.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPUpperBound_3.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPUpperBound_4.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPUpperBound_5.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPUpperBound_6.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPUpperBound_7.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPUpperBound_8.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPUpperBound_9.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPUpperBound_mB0.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPUpperBound_mB1.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPUpperBound_mB2.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPUpperBound_mB3.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPUpperBound_mB4.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPUpperBound_mB5.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPUpperBound_mB6.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPUpperBound_mB7.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPUpperBound_mB8.UpdateIPValueFromParameter();
            m_IPWhitelistFilter_IPUpperBound_mB9.UpdateIPValueFromParameter();
        }

        /// <summary>
        /// Part of ISecurityLogic. It detaches OnSecuritySettingsUpdated from the stored device, so
        /// later settings updates stop re-reading these channels. It does not touch the channels'
        /// ValueChanged subscriptions.
        /// </summary>
        public void Close()
        {
            m_Device.SecuritySettingsUpdated -= OnSecuritySettingsUpdated;
        }

        #region Event Handler
        #region Set Channels

        //ModbusTCP Server 0
        private void SetIPWhitelistFilter_Enabled_0(ushort filterEnableStatus)
        {
            // Reached only through the delegate at RegisterAction argument 1; its Changes getter
            // is argument 2. The ushort goes to the ENABLED_0 channel of server 0 unchanged, with
            // no range check here, so any value from 0 to 65535 is passed on. The control is
            // refreshed afterward. Every setter below keeps this write-then-refresh order.
            m_IPWhitelistFilter_Enabled_0.SetValue(filterEnableStatus);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// RegisterAction argument 3, paired with getter 4. Writes slot 1's ENABLED flag in the
        /// server 0 group.
        /// </summary>
        private void SetIPWhitelistFilter_Enabled_1(ushort filterEnableStatus)
        {
            m_IPWhitelistFilter_Enabled_1.SetValue(filterEnableStatus);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 5, getter 6. Writes slot 2's ENABLED flag for server 0.
        /// </summary>
        private void SetIPWhitelistFilter_Enabled_2(ushort filterEnableStatus)
        {
            m_IPWhitelistFilter_Enabled_2.SetValue(filterEnableStatus);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 7, getter 8. Writes slot 3's ENABLED flag for server 0.
        /// </summary>
        private void SetIPWhitelistFilter_Enabled_3(ushort filterEnableStatus)
        {
            m_IPWhitelistFilter_Enabled_3.SetValue(filterEnableStatus);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 9, getter 10. Writes slot 4's ENABLED flag for server 0.
        /// </summary>
        private void SetIPWhitelistFilter_Enabled_4(ushort filterEnableStatus)
        {
            m_IPWhitelistFilter_Enabled_4.SetValue(filterEnableStatus);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 11, getter 12. Writes slot 5's ENABLED flag for server 0.
        /// </summary>
        private void SetIPWhitelistFilter_Enabled_5(ushort filterEnableStatus)
        {
            m_IPWhitelistFilter_Enabled_5.SetValue(filterEnableStatus);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 13, getter 14. Writes slot 6's ENABLED flag for server 0.
        /// </summary>
        private void SetIPWhitelistFilter_Enabled_6(ushort filterEnableStatus)
        {
            m_IPWhitelistFilter_Enabled_6.SetValue(filterEnableStatus);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 15, getter 16. Writes slot 7's ENABLED flag for server 0.
        /// </summary>
        private void SetIPWhitelistFilter_Enabled_7(ushort filterEnableStatus)
        {
            m_IPWhitelistFilter_Enabled_7.SetValue(filterEnableStatus);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 17, getter 18. Writes slot 8's ENABLED flag for server 0.
        /// </summary>
        private void SetIPWhitelistFilter_Enabled_8(ushort filterEnableStatus)
        {
            m_IPWhitelistFilter_Enabled_8.SetValue(filterEnableStatus);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 19, getter 20. This is the last enabled flag of server 0; the role setters
        /// follow at argument 21.
        /// </summary>
        private void SetIPWhitelistFilter_Enabled_9(ushort filterEnableStatus)
        {
            m_IPWhitelistFilter_Enabled_9.SetValue(filterEnableStatus);
            m_Control.UpdateControl(true);
        }

        /// <summary>
        /// RegisterAction argument 81 and the first entry of the server 1 half, paired with getter
        /// 82. Writes ENABLED_0 of the ComProfinet_1 group through the mB0 field.
        /// </summary>
        private void SetIPWhitelistFilter_Enabled_mB0(ushort filterEnableStatus)
        {
            m_IPWhitelistFilter_Enabled_mB0.SetValue(filterEnableStatus);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 83, getter 84. Writes ENABLED_1 of the server 1 group.
        /// </summary>
        private void SetIPWhitelistFilter_Enabled_mB1(ushort filterEnableStatus)
        {
            m_IPWhitelistFilter_Enabled_mB1.SetValue(filterEnableStatus);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 85, getter 86. Writes ENABLED_2 of the server 1 group.
        /// </summary>
        private void SetIPWhitelistFilter_Enabled_mB2(ushort filterEnableStatus)
        {
            m_IPWhitelistFilter_Enabled_mB2.SetValue(filterEnableStatus);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 87, getter 88. Writes ENABLED_3 of the server 1 group.
        /// </summary>
        private void SetIPWhitelistFilter_Enabled_mB3(ushort filterEnableStatus)
        {
            m_IPWhitelistFilter_Enabled_mB3.SetValue(filterEnableStatus);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 89, getter 90. Writes ENABLED_4 of the server 1 group.
        /// </summary>
        private void SetIPWhitelistFilter_Enabled_mB4(ushort filterEnableStatus)
        {
            m_IPWhitelistFilter_Enabled_mB4.SetValue(filterEnableStatus);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 91, getter 92. Writes ENABLED_5 of the server 1 group.
        /// </summary>
        private void SetIPWhitelistFilter_Enabled_mB5(ushort filterEnableStatus)
        {
            m_IPWhitelistFilter_Enabled_mB5.SetValue(filterEnableStatus);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 93, getter 94. Writes ENABLED_6 of the server 1 group.
        /// </summary>
        private void SetIPWhitelistFilter_Enabled_mB6(ushort filterEnableStatus)
        {
            m_IPWhitelistFilter_Enabled_mB6.SetValue(filterEnableStatus);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 95, getter 96. Writes ENABLED_7 of the server 1 group.
        /// </summary>
        private void SetIPWhitelistFilter_Enabled_mB7(ushort filterEnableStatus)
        {
            m_IPWhitelistFilter_Enabled_mB7.SetValue(filterEnableStatus);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 97, getter 98. Writes ENABLED_8 of the server 1 group.
        /// </summary>
        private void SetIPWhitelistFilter_Enabled_mB8(ushort filterEnableStatus)
        {
            m_IPWhitelistFilter_Enabled_mB8.SetValue(filterEnableStatus);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 99, getter 100. This is the last server 1 enabled flag; the server 1 role
        /// setters start at argument 101.
        /// </summary>
        private void SetIPWhitelistFilter_Enabled_mB9(ushort filterEnableStatus)
        {
            m_IPWhitelistFilter_Enabled_mB9.SetValue(filterEnableStatus);
            m_Control.UpdateControl(true);
        }

        /// <summary>
        /// RegisterAction argument 21, getter 22. Writes ROLE_SUPER_USER_0 of server 0. The ushort
        /// is passed through SetValue exactly as the enabled flags are, with no check of its own.
        /// </summary>
        private void SetIPWhitelistFilter_RoleSuperUser_0(ushort roleSuperUserStatus)
        {
            m_IPWhitelistFilter_RoleSuperUser_0.SetValue(roleSuperUserStatus);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 23, getter 24. Writes ROLE_SUPER_USER_1 for server 0.
        /// </summary>
        private void SetIPWhitelistFilter_RoleSuperUser_1(ushort roleSuperUserStatus)
        {
            m_IPWhitelistFilter_RoleSuperUser_1.SetValue(roleSuperUserStatus);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 25, getter 26. Writes ROLE_SUPER_USER_2 for server 0.
        /// </summary>
        private void SetIPWhitelistFilter_RoleSuperUser_2(ushort roleSuperUserStatus)
        {
            m_IPWhitelistFilter_RoleSuperUser_2.SetValue(roleSuperUserStatus);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 27, getter 28. Writes ROLE_SUPER_USER_3 for server 0.
        /// </summary>
        private void SetIPWhitelistFilter_RoleSuperUser_3(ushort roleSuperUserStatus)
        {
            m_IPWhitelistFilter_RoleSuperUser_3.SetValue(roleSuperUserStatus);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 29, getter 30. Writes ROLE_SUPER_USER_4 for server 0.
        /// </summary>
        private void SetIPWhitelistFilter_RoleSuperUser_4(ushort roleSuperUserStatus)
        {
            m_IPWhitelistFilter_RoleSuperUser_4.SetValue(roleSuperUserStatus);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 31, getter 32. Writes ROLE_SUPER_USER_5 for server 0.
        /// </summary>
        private void SetIPWhitelistFilter_RoleSuperUser_5(ushort roleSuperUserStatus)
        {
            m_IPWhitelistFilter_RoleSuperUser_5.SetValue(roleSuperUserStatus);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 33, getter 34. Writes ROLE_SUPER_USER_6 for server 0.
        /// </summary>
        private void SetIPWhitelistFilter_RoleSuperUser_6(ushort roleSuperUserStatus)
        {
            m_IPWhitelistFilter_RoleSuperUser_6.SetValue(roleSuperUserStatus);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 35, getter 36. Writes ROLE_SUPER_USER_7 for server 0.
        /// </summary>
        private void SetIPWhitelistFilter_RoleSuperUser_7(ushort roleSuperUserStatus)
        {
            m_IPWhitelistFilter_RoleSuperUser_7.SetValue(roleSuperUserStatus);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 37, getter 38. Writes ROLE_SUPER_USER_8 for server 0.
        /// </summary>
        private void SetIPWhitelistFilter_RoleSuperUser_8(ushort roleSuperUserStatus)
        {
            m_IPWhitelistFilter_RoleSuperUser_8.SetValue(roleSuperUserStatus);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 39, getter 40. This is the last server 0 role flag; the lower-bound setters
        /// follow at argument 41.
        /// </summary>
        private void SetIPWhitelistFilter_RoleSuperUser_9(ushort roleSuperUserStatus)
        {
            m_IPWhitelistFilter_RoleSuperUser_9.SetValue(roleSuperUserStatus);
            m_Control.UpdateControl(true);
        }

        /// <summary>
        /// RegisterAction argument 101, getter 102. Writes ROLE_SUPER_USER_0 of the ComProfinet_1
        /// group through the mB0 field.
        /// </summary>
        private void SetIPWhitelistFilter_RoleSuperUser_mB0(ushort roleSuperUserStatus)
        {
            m_IPWhitelistFilter_RoleSuperUser_mB0.SetValue(roleSuperUserStatus);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 103, getter 104. Writes ROLE_SUPER_USER_1 for server 1.
        /// </summary>
        private void SetIPWhitelistFilter_RoleSuperUser_mB1(ushort roleSuperUserStatus)
        {
            m_IPWhitelistFilter_RoleSuperUser_mB1.SetValue(roleSuperUserStatus);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 105, getter 106. Writes ROLE_SUPER_USER_2 for server 1.
        /// </summary>
        private void SetIPWhitelistFilter_RoleSuperUser_mB2(ushort roleSuperUserStatus)
        {
            m_IPWhitelistFilter_RoleSuperUser_mB2.SetValue(roleSuperUserStatus);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 107, getter 108. Writes ROLE_SUPER_USER_3 for server 1.
        /// </summary>
        private void SetIPWhitelistFilter_RoleSuperUser_mB3(ushort roleSuperUserStatus)
        {
            m_IPWhitelistFilter_RoleSuperUser_mB3.SetValue(roleSuperUserStatus);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 109, getter 110. Writes ROLE_SUPER_USER_4 for server 1.
        /// </summary>
        private void SetIPWhitelistFilter_RoleSuperUser_mB4(ushort roleSuperUserStatus)
        {
            m_IPWhitelistFilter_RoleSuperUser_mB4.SetValue(roleSuperUserStatus);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 111, getter 112. Writes ROLE_SUPER_USER_5 for server 1.
        /// </summary>
        private void SetIPWhitelistFilter_RoleSuperUser_mB5(ushort roleSuperUserStatus)
        {
            m_IPWhitelistFilter_RoleSuperUser_mB5.SetValue(roleSuperUserStatus);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 113, getter 114. Writes ROLE_SUPER_USER_6 for server 1.
        /// </summary>
        private void SetIPWhitelistFilter_RoleSuperUser_mB6(ushort roleSuperUserStatus)
        {
            m_IPWhitelistFilter_RoleSuperUser_mB6.SetValue(roleSuperUserStatus);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 115, getter 116. Writes ROLE_SUPER_USER_7 for server 1.
        /// </summary>
        private void SetIPWhitelistFilter_RoleSuperUser_mB7(ushort roleSuperUserStatus)
        {
            m_IPWhitelistFilter_RoleSuperUser_mB7.SetValue(roleSuperUserStatus);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 117, getter 118. Writes ROLE_SUPER_USER_8 for server 1.
        /// </summary>
        private void SetIPWhitelistFilter_RoleSuperUser_mB8(ushort roleSuperUserStatus)
        {
            m_IPWhitelistFilter_RoleSuperUser_mB8.SetValue(roleSuperUserStatus);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 119, getter 120. This is the last server 1 role flag; the server 1 lower bounds
        /// start at argument 121.
        /// </summary>
        private void SetIPWhitelistFilter_RoleSuperUser_mB9(ushort roleSuperUserStatus)
        {
            m_IPWhitelistFilter_RoleSuperUser_mB9.SetValue(roleSuperUserStatus);
            m_Control.UpdateControl(true);
        }

        /// <summary>
        /// RegisterAction argument 41, getter 42. Takes text, not a ushort, and hands it to
        /// SetTextValue unchanged. This method does no parsing or validation of its own, so null,
        /// empty or malformed text reaches the channel as is. The control is then refreshed.
        /// </summary>
        private void SetIPWhitelistFilter_IPLowerBound_0(string value)
        {
            m_IPWhitelistFilter_IPLowerBound_0.SetTextValue(value);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 43, getter 44. Writes IPLowerBound_1 for server 0.
        /// </summary>
        private void SetIPWhitelistFilter_IPLowerBound_1(string value)
        {
            m_IPWhitelistFilter_IPLowerBound_1.SetTextValue(value);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 45, getter 46. Writes IPLowerBound_2 for server 0.
        /// </summary>
        private void SetIPWhitelistFilter_IPLowerBound_2(string value)
        {
            m_IPWhitelistFilter_IPLowerBound_2.SetTextValue(value);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 47, getter 48. Writes IPLowerBound_3 for server 0.
        /// </summary>
        private void SetIPWhitelistFilter_IPLowerBound_3(string value)
        {
            m_IPWhitelistFilter_IPLowerBound_3.SetTextValue(value);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 49, getter 50. Writes IPLowerBound_4 for server 0.
        /// </summary>
        private void SetIPWhitelistFilter_IPLowerBound_4(string value)
        {
            m_IPWhitelistFilter_IPLowerBound_4.SetTextValue(value);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 51, getter 52. Writes IPLowerBound_5 for server 0.
        /// </summary>
        private void SetIPWhitelistFilter_IPLowerBound_5(string value)
        {
            m_IPWhitelistFilter_IPLowerBound_5.SetTextValue(value);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 53, getter 54. Writes IPLowerBound_6 for server 0.
        /// </summary>
        private void SetIPWhitelistFilter_IPLowerBound_6(string value)
        {
            m_IPWhitelistFilter_IPLowerBound_6.SetTextValue(value);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 55, getter 56. Writes IPLowerBound_7 for server 0.
        /// </summary>
        private void SetIPWhitelistFilter_IPLowerBound_7(string value)
        {
            m_IPWhitelistFilter_IPLowerBound_7.SetTextValue(value);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 57, getter 58. Writes IPLowerBound_8 for server 0.
        /// </summary>
        private void SetIPWhitelistFilter_IPLowerBound_8(string value)
        {
            m_IPWhitelistFilter_IPLowerBound_8.SetTextValue(value);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 59, getter 60. This is the last server 0 lower bound; the upper bounds follow
        /// at argument 61.
        /// </summary>
        private void SetIPWhitelistFilter_IPLowerBound_9(string value)
        {
            m_IPWhitelistFilter_IPLowerBound_9.SetTextValue(value);
            m_Control.UpdateControl(true);
        }
        
        /// <summary>
        /// RegisterAction argument 121, getter 122. Writes IPLowerBound_0 of the ComProfinet_1
        /// group as text through the mB0 field.
        /// </summary>
        private void SetIPWhitelistFilter_IPLowerBound_mB0(string value)
        {
            m_IPWhitelistFilter_IPLowerBound_mB0.SetTextValue(value);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 123, getter 124. Writes IPLowerBound_1 for server 1.
        /// </summary>
        private void SetIPWhitelistFilter_IPLowerBound_mB1(string value)
        {
            m_IPWhitelistFilter_IPLowerBound_mB1.SetTextValue(value);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 125, getter 126. Writes IPLowerBound_2 for server 1.
        /// </summary>
        private void SetIPWhitelistFilter_IPLowerBound_mB2(string value)
        {
            m_IPWhitelistFilter_IPLowerBound_mB2.SetTextValue(value);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 127, getter 128. Writes IPLowerBound_3 for server 1.
        /// </summary>
        private void SetIPWhitelistFilter_IPLowerBound_mB3(string value)
        {
            m_IPWhitelistFilter_IPLowerBound_mB3.SetTextValue(value);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 129, getter 130. Writes IPLowerBound_4 for server 1.
        /// </summary>
        private void SetIPWhitelistFilter_IPLowerBound_mB4(string value)
        {
            m_IPWhitelistFilter_IPLowerBound_mB4.SetTextValue(value);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 131, getter 132. Writes IPLowerBound_5 for server 1.
        /// </summary>
        private void SetIPWhitelistFilter_IPLowerBound_mB5(string value)
        {
            m_IPWhitelistFilter_IPLowerBound_mB5.SetTextValue(value);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 133, getter 134. Writes IPLowerBound_6 for server 1.
        /// </summary>
        private void SetIPWhitelistFilter_IPLowerBound_mB6(string value)
        {
            m_IPWhitelistFilter_IPLowerBound_mB6.SetTextValue(value);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 135, getter 136. Writes IPLowerBound_7 for server 1.
        /// </summary>
        private void SetIPWhitelistFilter_IPLowerBound_mB7(string value)
        {
            m_IPWhitelistFilter_IPLowerBound_mB7.SetTextValue(value);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 137, getter 138. Writes IPLowerBound_8 for server 1.
        /// </summary>
        private void SetIPWhitelistFilter_IPLowerBound_mB8(string value)
        {
            m_IPWhitelistFilter_IPLowerBound_mB8.SetTextValue(value);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 139, getter 140. This is the last server 1 lower bound; the server 1 upper
        /// bounds start at argument 141.
        /// </summary>
        private void SetIPWhitelistFilter_IPLowerBound_mB9(string value)
        {
            m_IPWhitelistFilter_IPLowerBound_mB9.SetTextValue(value);
            m_Control.UpdateControl(true);
        }


        /// <summary>
        /// RegisterAction argument 61, getter 62. Writes IPUpperBound_0 of server 0 as text.
        /// Nothing here compares it with the matching lower bound, so any ordering between the two
        /// is left to other code.
        /// </summary>
        private void SetIPWhitelistFilter_IPUpperBound_0(string value)
        {
            m_IPWhitelistFilter_IPUpperBound_0.SetTextValue(value);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 63, getter 64. Writes IPUpperBound_1 for server 0.
        /// </summary>
        private void SetIPWhitelistFilter_IPUpperBound_1(string value)
        {
            m_IPWhitelistFilter_IPUpperBound_1.SetTextValue(value);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 65, getter 66. Writes IPUpperBound_2 for server 0.
        /// </summary>
        private void SetIPWhitelistFilter_IPUpperBound_2(string value)
        {
            m_IPWhitelistFilter_IPUpperBound_2.SetTextValue(value);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 67, getter 68. Writes IPUpperBound_3 for server 0.
        /// </summary>
        private void SetIPWhitelistFilter_IPUpperBound_3(string value)
        {
            m_IPWhitelistFilter_IPUpperBound_3.SetTextValue(value);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 69, getter 70. Writes IPUpperBound_4 for server 0.
        /// </summary>
        private void SetIPWhitelistFilter_IPUpperBound_4(string value)
        {
            m_IPWhitelistFilter_IPUpperBound_4.SetTextValue(value);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 71, getter 72. Writes IPUpperBound_5 for server 0.
        /// </summary>
        private void SetIPWhitelistFilter_IPUpperBound_5(string value)
        {
            m_IPWhitelistFilter_IPUpperBound_5.SetTextValue(value);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 73, getter 74. Writes IPUpperBound_6 for server 0.
        /// </summary>
        private void SetIPWhitelistFilter_IPUpperBound_6(string value)
        {
            m_IPWhitelistFilter_IPUpperBound_6.SetTextValue(value);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 75, getter 76. Writes IPUpperBound_7 for server 0.
        /// </summary>
        private void SetIPWhitelistFilter_IPUpperBound_7(string value)
        {
            m_IPWhitelistFilter_IPUpperBound_7.SetTextValue(value);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 77, getter 78. Writes IPUpperBound_8 for server 0.
        /// </summary>
        private void SetIPWhitelistFilter_IPUpperBound_8(string value)
        {
            m_IPWhitelistFilter_IPUpperBound_8.SetTextValue(value);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 79, getter 80. This is the last entry of the server 0 half; server 1 begins at
        /// argument 81.
        /// </summary>
        private void SetIPWhitelistFilter_IPUpperBound_9(string value)
        {
            m_IPWhitelistFilter_IPUpperBound_9.SetTextValue(value);
            m_Control.UpdateControl(true);
        }

        /// <summary>
        /// RegisterAction argument 141, getter 142. Writes IPUpperBound_0 of the ComProfinet_1
        /// group as text through the mB0 field.
        /// </summary>
        private void SetIPWhitelistFilter_IPUpperBound_mB0(string value)
        {
            m_IPWhitelistFilter_IPUpperBound_mB0.SetTextValue(value);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 143, getter 144. Writes IPUpperBound_1 for server 1.
        /// </summary>
        private void SetIPWhitelistFilter_IPUpperBound_mB1(string value)
        {
            m_IPWhitelistFilter_IPUpperBound_mB1.SetTextValue(value);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 145, getter 146. Writes IPUpperBound_2 for server 1.
        /// </summary>
        private void SetIPWhitelistFilter_IPUpperBound_mB2(string value)
        {
            m_IPWhitelistFilter_IPUpperBound_mB2.SetTextValue(value);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 147, getter 148. Writes IPUpperBound_3 for server 1.
        /// </summary>
        private void SetIPWhitelistFilter_IPUpperBound_mB3(string value)
        {
            m_IPWhitelistFilter_IPUpperBound_mB3.SetTextValue(value);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 149, getter 150. Writes IPUpperBound_4 for server 1.
        /// </summary>
        private void SetIPWhitelistFilter_IPUpperBound_mB4(string value)
        {
            m_IPWhitelistFilter_IPUpperBound_mB4.SetTextValue(value);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 151, getter 152. Writes IPUpperBound_5 for server 1.
        /// </summary>
        private void SetIPWhitelistFilter_IPUpperBound_mB5(string value)
        {
            m_IPWhitelistFilter_IPUpperBound_mB5.SetTextValue(value);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 153, getter 154. Writes IPUpperBound_6 for server 1.
        /// </summary>
        private void SetIPWhitelistFilter_IPUpperBound_mB6(string value)
        {
            m_IPWhitelistFilter_IPUpperBound_mB6.SetTextValue(value);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 155, getter 156. Writes IPUpperBound_7 for server 1.
        /// </summary>
        private void SetIPWhitelistFilter_IPUpperBound_mB7(string value)
        {
            m_IPWhitelistFilter_IPUpperBound_mB7.SetTextValue(value);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 157, getter 158. Writes IPUpperBound_8 for server 1.
        /// </summary>
        private void SetIPWhitelistFilter_IPUpperBound_mB8(string value)
        {
            m_IPWhitelistFilter_IPUpperBound_mB8.SetTextValue(value);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Argument 159, getter 160. This is the last channel pair; only the getter that always
        /// returns false follows it, at argument 161.
        /// </summary>
        private void SetIPWhitelistFilter_IPUpperBound_mB9(string value)
        {
            m_IPWhitelistFilter_IPUpperBound_mB9.SetTextValue(value);
            m_Control.UpdateControl(true);
        }
        #endregion

        /// <summary>
        /// Part of ISecurityLogic. It passes the runtime state straight to the control's
        /// visibility, the same call the constructor makes once with Runtime.Runtime.Running.
        /// </summary>
        public void RuntimeModeChanged(bool running)
        {
            m_Control.SetVisibility(running);
        }

        /// <summary>
        /// No channel is checked in: the panel follows the 3WA's properties.
        /// </summary>
        public System.Collections.Generic.IEnumerable<IRuntimeInfo> GetCheckedInChannels()
        {
            // Returns an empty sequence rather than null, so callers can enumerate the result
            // without a null check.
            return System.Linq.Enumerable.Empty<IRuntimeInfo>();
        }


        /// <summary>
        /// Attached to ValueChanged of the server 0 ENABLED_0 channel in the constructor. It has
        /// the parent cockpit frame's checker inspect that channel, then refreshes the whole
        /// control. Each handler below does the same for exactly one channel, so the field a
        /// handler checks must be the one it was subscribed to.
        /// </summary>
        private void IPWhitelistFilter_Enabled_0ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_Enabled_0.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 0 ENABLED_1 parameter.
        /// </summary>
        private void IPWhitelistFilter_Enabled_1ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_Enabled_1.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 0 ENABLED_2 parameter.
        /// </summary>
        private void IPWhitelistFilter_Enabled_2ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_Enabled_2.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 0 ENABLED_3 parameter.
        /// </summary>
        private void IPWhitelistFilter_Enabled_3ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_Enabled_3.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 0 ENABLED_4 parameter.
        /// </summary>
        private void IPWhitelistFilter_Enabled_4ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_Enabled_4.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 0 ENABLED_5 parameter.
        /// </summary>
        private void IPWhitelistFilter_Enabled_5ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_Enabled_5.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 0 ENABLED_6 parameter.
        /// </summary>
        private void IPWhitelistFilter_Enabled_6ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_Enabled_6.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 0 ENABLED_7 parameter.
        /// </summary>
        private void IPWhitelistFilter_Enabled_7ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_Enabled_7.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 0 ENABLED_8 parameter.
        /// </summary>
        private void IPWhitelistFilter_Enabled_8ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_Enabled_8.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 0 ENABLED_9 parameter, the last server 0 enabled flag.
        /// </summary>
        private void IPWhitelistFilter_Enabled_9ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_Enabled_9.Channel);
            m_Control.UpdateControl(true);
        }

        /// <summary>
        /// First server 1 handler. It watches the mB0 field, which is bound to ENABLED_0 of the
        /// ComProfinet_1 group, and follows the same check-then-refresh steps.
        /// </summary>
        private void IPWhitelistFilter_Enabled_mB0ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_Enabled_mB0.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 1 ENABLED_1 parameter through the mB1 field.
        /// </summary>
        private void IPWhitelistFilter_Enabled_mB1ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_Enabled_mB1.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 1 ENABLED_2 parameter through the mB2 field.
        /// </summary>
        private void IPWhitelistFilter_Enabled_mB2ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_Enabled_mB2.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 1 ENABLED_3 parameter through the mB3 field.
        /// </summary>
        private void IPWhitelistFilter_Enabled_mB3ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_Enabled_mB3.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 1 ENABLED_4 parameter through the mB4 field.
        /// </summary>
        private void IPWhitelistFilter_Enabled_mB4ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_Enabled_mB4.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 1 ENABLED_5 parameter through the mB5 field.
        /// </summary>
        private void IPWhitelistFilter_Enabled_mB5ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_Enabled_mB5.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 1 ENABLED_6 parameter through the mB6 field.
        /// </summary>
        private void IPWhitelistFilter_Enabled_mB6ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_Enabled_mB6.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 1 ENABLED_7 parameter through the mB7 field.
        /// </summary>
        private void IPWhitelistFilter_Enabled_mB7ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_Enabled_mB7.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 1 ENABLED_8 parameter through the mB8 field.
        /// </summary>
        private void IPWhitelistFilter_Enabled_mB8ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_Enabled_mB8.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 1 ENABLED_9 parameter through the mB9 field.
        /// </summary>
        private void IPWhitelistFilter_Enabled_mB9ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_Enabled_mB9.Channel);
            m_Control.UpdateControl(true);
        }

        /// <summary>
        /// Handles the server 0 ROLE_SUPER_USER_0 parameter. Role flags get the same channel check
        /// and full control refresh as enabled flags.
        /// </summary>
        private void IPWhitelistFilter_RoleSuperUser_0ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_RoleSuperUser_0.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 0 ROLE_SUPER_USER_1 parameter.
        /// </summary>
        private void IPWhitelistFilter_RoleSuperUser_1ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_RoleSuperUser_1.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 0 ROLE_SUPER_USER_2 parameter.
        /// </summary>
        private void IPWhitelistFilter_RoleSuperUser_2ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_RoleSuperUser_2.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 0 ROLE_SUPER_USER_3 parameter.
        /// </summary>
        private void IPWhitelistFilter_RoleSuperUser_3ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_RoleSuperUser_3.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 0 ROLE_SUPER_USER_4 parameter.
        /// </summary>
        private void IPWhitelistFilter_RoleSuperUser_4ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_RoleSuperUser_4.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 0 ROLE_SUPER_USER_5 parameter.
        /// </summary>
        private void IPWhitelistFilter_RoleSuperUser_5ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_RoleSuperUser_5.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 0 ROLE_SUPER_USER_6 parameter.
        /// </summary>
        private void IPWhitelistFilter_RoleSuperUser_6ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_RoleSuperUser_6.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 0 ROLE_SUPER_USER_7 parameter.
        /// </summary>
        private void IPWhitelistFilter_RoleSuperUser_7ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_RoleSuperUser_7.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 0 ROLE_SUPER_USER_8 parameter.
        /// </summary>
        private void IPWhitelistFilter_RoleSuperUser_8ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_RoleSuperUser_8.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 0 ROLE_SUPER_USER_9 parameter.
        /// </summary>
        private void IPWhitelistFilter_RoleSuperUser_9ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_RoleSuperUser_9.Channel);
            m_Control.UpdateControl(true);
        }

        /// <summary>
        /// Handles ROLE_SUPER_USER_0 of the ComProfinet_1 group through the mB0 field.
        /// </summary>
        private void IPWhitelistFilter_RoleSuperUser_mB0ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_RoleSuperUser_mB0.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 1 ROLE_SUPER_USER_1 parameter.
        /// </summary>
        private void IPWhitelistFilter_RoleSuperUser_mB1ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_RoleSuperUser_mB1.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 1 ROLE_SUPER_USER_2 parameter.
        /// </summary>
        private void IPWhitelistFilter_RoleSuperUser_mB2ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_RoleSuperUser_mB2.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 1 ROLE_SUPER_USER_3 parameter.
        /// </summary>
        private void IPWhitelistFilter_RoleSuperUser_mB3ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_RoleSuperUser_mB3.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 1 ROLE_SUPER_USER_4 parameter.
        /// </summary>
        private void IPWhitelistFilter_RoleSuperUser_mB4ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_RoleSuperUser_mB4.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 1 ROLE_SUPER_USER_5 parameter.
        /// </summary>
        private void IPWhitelistFilter_RoleSuperUser_mB5ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_RoleSuperUser_mB5.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 1 ROLE_SUPER_USER_6 parameter.
        /// </summary>
        private void IPWhitelistFilter_RoleSuperUser_mB6ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_RoleSuperUser_mB6.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 1 ROLE_SUPER_USER_7 parameter.
        /// </summary>
        private void IPWhitelistFilter_RoleSuperUser_mB7ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_RoleSuperUser_mB7.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 1 ROLE_SUPER_USER_8 parameter.
        /// </summary>
        private void IPWhitelistFilter_RoleSuperUser_mB8ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_RoleSuperUser_mB8.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 1 ROLE_SUPER_USER_9 parameter.
        /// </summary>
        private void IPWhitelistFilter_RoleSuperUser_mB9ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_RoleSuperUser_mB9.Channel);
            m_Control.UpdateControl(true);
        }

        /// <summary>
        /// Handles the server 0 IPLowerBound_0 parameter. Bound channels raise the same
        /// ValueChanged event as flag channels and get the same check and refresh, even though they
        /// are loaded with UpdateIPValueFromParameter.
        /// </summary>
        private void IPWhitelistFilter_IPLowerBound_0ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_IPLowerBound_0.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 0 IPLowerBound_1 parameter.
        /// </summary>
        private void IPWhitelistFilter_IPLowerBound_1ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_IPLowerBound_1.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 0 IPLowerBound_2 parameter.
        /// </summary>
        private void IPWhitelistFilter_IPLowerBound_2ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_IPLowerBound_2.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 0 IPLowerBound_3 parameter.
        /// </summary>
        private void IPWhitelistFilter_IPLowerBound_3ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_IPLowerBound_3.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 0 IPLowerBound_4 parameter.
        /// </summary>
        private void IPWhitelistFilter_IPLowerBound_4ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_IPLowerBound_4.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 0 IPLowerBound_5 parameter.
        /// </summary>
        private void IPWhitelistFilter_IPLowerBound_5ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_IPLowerBound_5.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 0 IPLowerBound_6 parameter.
        /// </summary>
        private void IPWhitelistFilter_IPLowerBound_6ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_IPLowerBound_6.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 0 IPLowerBound_7 parameter.
        /// </summary>
        private void IPWhitelistFilter_IPLowerBound_7ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_IPLowerBound_7.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 0 IPLowerBound_8 parameter.
        /// </summary>
        private void IPWhitelistFilter_IPLowerBound_8ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_IPLowerBound_8.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 0 IPLowerBound_9 parameter.
        /// </summary>
        private void IPWhitelistFilter_IPLowerBound_9ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_IPLowerBound_9.Channel);
            m_Control.UpdateControl(true);
        }
        
        /// <summary>
        /// Handles IPLowerBound_0 of the ComProfinet_1 group through the mB0 field.
        /// </summary>
        private void IPWhitelistFilter_IPLowerBound_mB0ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_IPLowerBound_mB0.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 1 IPLowerBound_1 parameter.
        /// </summary>
        private void IPWhitelistFilter_IPLowerBound_mB1ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_IPLowerBound_mB1.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 1 IPLowerBound_2 parameter.
        /// </summary>
        private void IPWhitelistFilter_IPLowerBound_mB2ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_IPLowerBound_mB2.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 1 IPLowerBound_3 parameter.
        /// </summary>
        private void IPWhitelistFilter_IPLowerBound_mB3ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_IPLowerBound_mB3.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 1 IPLowerBound_4 parameter.
        /// </summary>
        private void IPWhitelistFilter_IPLowerBound_mB4ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_IPLowerBound_mB4.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 1 IPLowerBound_5 parameter.
        /// </summary>
        private void IPWhitelistFilter_IPLowerBound_mB5ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_IPLowerBound_mB5.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 1 IPLowerBound_6 parameter.
        /// </summary>
        private void IPWhitelistFilter_IPLowerBound_mB6ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_IPLowerBound_mB6.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 1 IPLowerBound_7 parameter.
        /// </summary>
        private void IPWhitelistFilter_IPLowerBound_mB7ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_IPLowerBound_mB7.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 1 IPLowerBound_8 parameter.
        /// </summary>
        private void IPWhitelistFilter_IPLowerBound_mB8ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_IPLowerBound_mB8.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 1 IPLowerBound_9 parameter.
        /// </summary>
        private void IPWhitelistFilter_IPLowerBound_mB9ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_IPLowerBound_mB9.Channel);
            m_Control.UpdateControl(true);
        }


        /// <summary>
        /// Handles the server 0 IPUpperBound_0 parameter, with the same check-then-refresh steps as
        /// its lower-bound partner.
        /// </summary>
        private void IPWhitelistFilter_IPUpperBound_0ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_IPUpperBound_0.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 0 IPUpperBound_1 parameter.
        /// </summary>
        private void IPWhitelistFilter_IPUpperBound_1ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_IPUpperBound_1.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 0 IPUpperBound_2 parameter.
        /// </summary>
        private void IPWhitelistFilter_IPUpperBound_2ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_IPUpperBound_2.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 0 IPUpperBound_3 parameter.
        /// </summary>
        private void IPWhitelistFilter_IPUpperBound_3ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_IPUpperBound_3.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 0 IPUpperBound_4 parameter.
        /// </summary>
        private void IPWhitelistFilter_IPUpperBound_4ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_IPUpperBound_4.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 0 IPUpperBound_5 parameter.
        /// </summary>
        private void IPWhitelistFilter_IPUpperBound_5ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_IPUpperBound_5.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 0 IPUpperBound_6 parameter.
        /// </summary>
        private void IPWhitelistFilter_IPUpperBound_6ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_IPUpperBound_6.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 0 IPUpperBound_7 parameter.
        /// </summary>
        private void IPWhitelistFilter_IPUpperBound_7ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_IPUpperBound_7.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 0 IPUpperBound_8 parameter.
        /// </summary>
        private void IPWhitelistFilter_IPUpperBound_8ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_IPUpperBound_8.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 0 IPUpperBound_9 parameter.
        /// </summary>
        private void IPWhitelistFilter_IPUpperBound_9ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_IPUpperBound_9.Channel);
            m_Control.UpdateControl(true);
        }
        
        /// <summary>
        /// Handles IPUpperBound_0 of the ComProfinet_1 group through the mB0 field.
        /// </summary>
        private void IPWhitelistFilter_IPUpperBound_mB0ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_IPUpperBound_mB0.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 1 IPUpperBound_1 parameter.
        /// </summary>
        private void IPWhitelistFilter_IPUpperBound_mB1ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_IPUpperBound_mB1.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 1 IPUpperBound_2 parameter.
        /// </summary>
        private void IPWhitelistFilter_IPUpperBound_mB2ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_IPUpperBound_mB2.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 1 IPUpperBound_3 parameter.
        /// </summary>
        private void IPWhitelistFilter_IPUpperBound_mB3ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_IPUpperBound_mB3.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 1 IPUpperBound_4 parameter.
        /// </summary>
        private void IPWhitelistFilter_IPUpperBound_mB4ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_IPUpperBound_mB4.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 1 IPUpperBound_5 parameter.
        /// </summary>
        private void IPWhitelistFilter_IPUpperBound_mB5ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_IPUpperBound_mB5.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 1 IPUpperBound_6 parameter.
        /// </summary>
        private void IPWhitelistFilter_IPUpperBound_mB6ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_IPUpperBound_mB6.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 1 IPUpperBound_7 parameter.
        /// </summary>
        private void IPWhitelistFilter_IPUpperBound_mB7ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_IPUpperBound_mB7.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 1 IPUpperBound_8 parameter.
        /// </summary>
        private void IPWhitelistFilter_IPUpperBound_mB8ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_IPUpperBound_mB8.Channel);
            m_Control.UpdateControl(true);
        }
        /// <summary>
        /// Handles the server 1 IPUpperBound_9 parameter, the last of the 80 channel handlers.
        /// </summary>
        private void IPWhitelistFilter_IPUpperBound_mB9ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IPWhitelistFilter_IPUpperBound_mB9.Channel);
            m_Control.UpdateControl(true);
        }


        #endregion
    }
}
