using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using System.Xml.Linq;
using ModbusDeviceStandIn;
using Siemens.Automation.PMC;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Xunit;

namespace PowerConfig.Tests
{
    /// <summary>
    /// 3WL (and 3VL) actions that read the tags their parameter dependencies give from what the device check found (COM
    /// module, output module 1, DP write protection), run on the stand-in as Part009BreakerTests runs them.
    /// </summary>
    public class Part009ParameterDependency3WLTests : IDisposable
    {
        private readonly ModbusDevice m_StandIn = new ModbusDevice(0);
        private readonly TestFeedback m_Feedback = new TestFeedback();
        private DeviceAction m_Action;

        /// <summary>
        /// A 3WL as its check reads it (stand-in counts from 0: set register - 1): registers 0-18 zero but trip unit 4
        /// (1), COM module present (12), a COM35 (13) with firmware 4.1 (14-15); the commands of data sets 93 (23813) and
        /// 161 (41241), the user output modes (350 and 41246: 0 automatic) and what an upload reads.
        /// </summary>
        public Part009ParameterDependency3WLTests()
        {
            m_StandIn.Load(new StringReader("unit any\nholding 1 4\nholding 12 1\nholding 13 1\nholding 14 13361\nholding 15 12336\n"));
            foreach (int register in Enumerable.Range(0, 19).Concat(Enumerable.Range(100, 40)).Concat(Enumerable.Range(414, 90)).Concat(Enumerable.Range(40960, 25)).Concat(new[] { 350, 23813, 41241, 41246 }))
                if (!m_StandIn.HoldingRegisters.ContainsKey((ushort)register)) m_StandIn.HoldingRegisters[(ushort)register] = 0;
            m_StandIn.Start();
            KernelSettings.Default.TimeoutForModbusTcp = 10000;
            AppDomain.CurrentDomain.SetData("FeedbackHandler", m_Feedback);
        }

        public void Dispose()
        {
            m_StandIn.Dispose();
            AppDomain.CurrentDomain.SetData("FeedbackHandler", null);
        }

        private Device NewBreaker()
        {
            var command = new CommandNewProjectItem(Project.NewProject().ObjectHandler, TypeId.Sentron3WL, InsertPosition.AsChild, null, "CB1", false);
            ((ICreatorCommand)command).Do();
            var device = ((ICreatorCommand)command).Handles.First().GetBody<Device>();
            typeof(CommunicationParameters).GetProperty("PCInterface", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(device.Handle.Communication, "Ethernet");
            device.Handle.Communication.Tcp.HostAddress = HostAddress.FromIpAddress(IPAddress.Loopback);
            device.Handle.Communication.Tcp.Port = (ushort)m_StandIn.Port;
            return device;
        }

        /// <summary>Runs a command as a mass operation does; the device's questions go to the test's feedback, answered with <paramref name="answer"/>.</summary>
        private bool Run(Device device, string command, DialogResult answer = DialogResult.Yes)
        {
            m_Feedback.Answer = answer;
            m_Feedback.Messages.Clear();
            device.CmdDeviceAction((Command)device.GetParameterSet().DictionaryCommands[command], action =>
            {
                m_Action = action;
                action.DisableProgressBar = true;
                action.CheckConfiguration = false;
                action.IsQuiet = true;
                action.DisableCommunicationError = true;
            });
            return device.CmdDeviceActionSucceed;
        }

        /// <summary>
        /// COM35, user output in automatic mode: Set user output asks to switch to manual; No writes nothing, Yes writes the
        /// switch and the pulse (256 last) at data set 161's command register. In manual mode Reset user output asks nothing.
        /// </summary>
        [Fact]
        public void Com35UserOutputAsksToSwitchToManualMode()
        {
            var device = NewBreaker();
            m_StandIn.HoldingRegisters[41241] = 7;

            Assert.False(Run(device, "SetUserOutput", DialogResult.No));
            Assert.Equal("The output mode is automatic. Do you want to switch to manual mode and run Set user output?", m_Feedback.Messages.Single());
            Assert.Equal((ushort)7, m_StandIn.HoldingRegisters[41241]);
            Assert.True(Run(device, "SetUserOutput"), m_Action.Status.ToString());
            Assert.Equal((ushort)256, m_StandIn.HoldingRegisters[41241]);

            m_StandIn.HoldingRegisters[41246] = 1;
            Assert.True(Run(device, "ResetUserOutput", DialogResult.No), m_Action.Status.ToString());
            Assert.Empty(m_Feedback.Messages);
            Assert.Equal((ushort)512, m_StandIn.HoldingRegisters[41241]);
        }

        /// <summary>
        /// COM16 (baud rate byte 16 set, no COM35 byte): its upload reads the Modbus address from data set 160; Reset user output
        /// in automatic mode asks, No writes nothing, Yes only the pulse (2 last) at data set 93's command register; in
        /// manual mode Set user output asks nothing.
        /// </summary>
        [Fact]
        public void Com16UserOutputAsksToSwitchToManualMode()
        {
            m_StandIn.HoldingRegisters[13] = 0;
            m_StandIn.HoldingRegisters[16] = 1;
            m_StandIn.HoldingRegisters[40962] = 5;
            m_StandIn.HoldingRegisters[23813] = 7;
            var device = NewBreaker();
            Assert.True(Run(device, "UploadConfiguration"), m_Action.Status.ToString());
            Assert.Equal(5, device.ParameterSetProperties.Get<IProperty>("ModbusAddress").Value.ToInt());

            Assert.False(Run(device, "ResetUserOutput", DialogResult.No));
            Assert.Equal("The output mode is automatic. Do you want to switch to manual mode and run Reset user output?", m_Feedback.Messages.Single());
            Assert.Equal((ushort)7, m_StandIn.HoldingRegisters[23813]);
            Assert.True(Run(device, "ResetUserOutput"), m_Action.Status.ToString());
            Assert.Equal((ushort)2, m_StandIn.HoldingRegisters[23813]);

            m_StandIn.HoldingRegisters[350] = 1;
            Assert.True(Run(device, "SetUserOutput", DialogResult.No), m_Action.Status.ToString());
            Assert.Empty(m_Feedback.Messages);
            Assert.Equal((ushort)1, m_StandIn.HoldingRegisters[23813]);
        }

        /// <summary>
        /// Digital output control lists nothing for a 3WL without COM module and output module; with a COM35 and output
        /// module 1 (bit 13 of set register 9) it lists the six Profibus bits and the module's six outputs; Profibus bit 3
        /// and output 6 ticked, OK writes the bits packed (4 at 415) and each output's command, output 6's last (11, on).
        /// </summary>
        [Fact]
        public void DigitalOutputControlListsTheCheckedModules()
        {
            var listed = new System.Collections.Generic.List<int>();
            var user = new Timer { Interval = 200 };
            user.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.OfType<ChangingDigitalOutputs3WL>().FirstOrDefault();
                if (dialog == null) return;
                var boxes = dialog.Controls.OfType<CheckBox>().ToArray();
                listed.Add(boxes.Length);
                foreach (var box in boxes.Where(x => x.Text == "Profibus bit 3" || x.Text == "Output module 1, output 6")) box.Checked = true;
                dialog.AcceptButton.PerformClick();
            };
            user.Start();
            try
            {
                m_StandIn.HoldingRegisters[12] = 0;
                Run(NewBreaker(), "DigitalOutputControl");

                m_StandIn.HoldingRegisters[12] = 1;
                m_StandIn.HoldingRegisters[8] = 0x2000;
                Assert.True(Run(NewBreaker(), "DigitalOutputControl"), m_Action.Status.ToString());
            }
            finally
            {
                user.Dispose();
            }
            Assert.Equal(new[] { 0, 12 }, listed);
            Assert.Equal((ushort)4, m_StandIn.HoldingRegisters[414]);
            Assert.Equal((ushort)(11 << 8 | 255), m_StandIn.HoldingRegisters[416]);
        }

        /// <summary>Open breaker of a 3WL whose check reads DP write protection on (set register 11 = 1) is refused and writes nothing; off, it opens.</summary>
        [Fact]
        public void OpenBreakerIsRefusedWithDpWriteProtection()
        {
            var device = NewBreaker();
            m_StandIn.HoldingRegisters[10] = 1;
            m_StandIn.HoldingRegisters[41241] = 7;

            Assert.False(Run(device, "OpenCB"));
            Assert.True(m_Action.Status.Error.Is<WrongHardwareConfigurationError>());
            Assert.Equal((ushort)7, m_StandIn.HoldingRegisters[41241]);

            m_StandIn.HoldingRegisters[10] = 0;
            Assert.True(Run(device, "OpenCB"), m_Action.Status.ToString());
            Assert.Equal((ushort)1024, m_StandIn.HoldingRegisters[41241]);
        }

        /// <summary>
        /// A 3VL with a COM21 (trip unit name in the high byte of set register 3) whose DP write enable (set register 11) is on:
        /// its check names it in the differences and takes it over, so Open breaker is refused; off, it opens (4 at 0x1415).
        /// </summary>
        [Fact]
        public void Sentron3VLOpenBreakerIsRefusedWithDpWriteProtection()
        {
            m_StandIn.HoldingRegisters[2] = 6912;
            m_StandIn.HoldingRegisters[10] = 1;
            m_StandIn.HoldingRegisters[5140] = 7;
            // a 3VL is reached through its gateway
            var project = Project.NewProject();
            var gateway = new CommandNewProjectItem(project.ObjectHandler, TypeId.UMG, InsertPosition.AsChild, project.MasterData.Handle, "Gateway", false);
            ((Siemens.Automation.PMC.Business.Commands.ICommand)gateway).Do();
            var communication = ((ICreatorCommand)gateway).Handles.Single().Communication;
            communication.Tcp.HostAddress = HostAddress.FromIpAddress(IPAddress.Loopback);
            communication.Tcp.GatewayPort = (ushort)m_StandIn.Port;
            var command = new CommandNewProjectItem(project.ObjectHandler, TypeId.Sentron3VL, InsertPosition.AsChild, project.MasterData.Handle, "L1", false);
            ((Siemens.Automation.PMC.Business.Commands.ICommand)new CommandAddDeviceAndSetGateway(command, ((ICreatorCommand)gateway).Handles.Single())).Do();
            var device = ((ICreatorCommand)command).Handles.Single().GetBody<Device>();

            Assert.False(Run(device, "OpenCB"));
            Assert.True(m_Action.Status.Error.Is<WrongHardwareConfigurationError>(), m_Action.Status.ToString());
            Assert.Equal((ushort)7, m_StandIn.HoldingRegisters[5140]);

            m_StandIn.HoldingRegisters[10] = 0;
            Assert.True(Run(device, "OpenCB"), m_Action.Status.ToString());
            Assert.Equal((ushort)4, m_StandIn.HoldingRegisters[5140]);
        }

        /// <summary>Rules of the given XML loaded for the 3WL's parameter set, as its own dependency file would be.</summary>
        private static ParameterDependencies Rules(Device device, string items)
        {
            return ParameterDependencies.Load(XDocument.Parse("<ParameterDependencies xmlns=\"http://www.siemens.com/powerconfig/2015/ParameterDependencies\">" + items + "</ParameterDependencies>"), device.GetParameterSet());
        }

        /// <summary>A channel ref named by a pattern filled with COM's value shows the item so named (COM 2: DaylightSaving2_StartTime).</summary>
        [Fact]
        public void ChannelRefVisibleShowsTheItemNamedByTheValue()
        {
            var device = NewBreaker();
            var rules = Rules(device, "<ItemWithChannelRef name=\"COM\"><ChannelRef name=\"DaylightSaving{0}_StartTime\"><Visible /></ChannelRef></ItemWithChannelRef>");
            var item = device.ParameterSetProperties.Get("DaylightSaving2_StartTime");
            item.Visible = false;

            rules.SetValue(device, device.ParameterSetProperties.Get<IProperty>("COM"), 2);

            Assert.True(item.Visible);
        }

        /// <summary>A value rule with a calculated value sets Ue to In times 2 when In changes.</summary>
        [Fact]
        public void ValueRuleAppliesItsCalculatedValue()
        {
            var device = NewBreaker();
            var rules = Rules(device, "<Item name=\"Ue\"><Value><CalculatedValue operandA=\"In\" operandB=\"2\" operator=\"MUL\" /></Value></Item>");

            rules.SetValue(device, device.ParameterSetProperties.Get<IProperty>("In"), 630);

            Assert.Equal(1260, device.ParameterSetProperties.Get<IProperty>("Ue").Value.ToInt());
        }

        /// <summary>A tag group whose condition is an And over COM and In tags the device once In is set above 500 and COM to 2.</summary>
        [Fact]
        public void TagGroupWithCompoundConditionFollowsItsParameters()
        {
            var device = NewBreaker();
            var rules = Rules(device, "<Item name=\"Ue\"><TagGroup><And><If name=\"COM\" value=\"2\" /><If name=\"In\" valueGt=\"500\" compareType=\"numeric\" /></And><Tag name=\"HighIn\" /></TagGroup></Item>");

            rules.SetValue(device, device.ParameterSetProperties.Get<IProperty>("In"), 630);
            rules.SetValue(device, device.ParameterSetProperties.Get<IProperty>("COM"), 2);

            Assert.Contains("HighIn", device.Tags);
        }
    }
}
