using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using ModbusDeviceStandIn;
using Siemens.Automation.PMC;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Cockpits;
using Siemens.Automation.PMC.Controls.Dialogs;
using Siemens.Automation.PMC.Controls.Navigation;
using Siemens.Automation.PMC.Runtime;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace PowerConfig.Tests
{
    /// <summary>The tags the ATC6300 and MCCB sets' parameter dependencies give, as the overview's generator buttons and the 3VA's digital output control read them, with the device stand-in on 127.0.0.1.</summary>
    [Collection("009 Runtime")]
    public class Part009ParameterDependencyAtcMccbTests : IDisposable
    {
        private readonly ModbusDevice m_StandIn = new ModbusDevice(0);

        public Part009ParameterDependencyAtcMccbTests()
        {
            KernelSettings.Default.TimeoutForModbusTcp = 10000;
        }

        public void Dispose()
        {
            m_StandIn.Dispose();
            AppDomain.CurrentDomain.SetData("FeedbackHandler", null);
        }

        /// <summary>A device of the type in a new project, reached over Ethernet at the stand-in answering from the map.</summary>
        private Device NewDevice(TypeId typeId, string map, Project project)
        {
            m_StandIn.Load(new StringReader(map));
            m_StandIn.Start();
            ICreatorCommand command = new CommandNewProjectItem(project.ObjectHandler, typeId, InsertPosition.AsChild, null, "D1", false);
            command.Do();
            var device = command.Handles.First().GetBody<Device>();
            typeof(CommunicationParameters).GetProperty("PCInterface", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(device.Handle.Communication, "Ethernet");
            device.Handle.Communication.Tcp.HostAddress = HostAddress.FromIpAddress(IPAddress.Loopback);
            device.Handle.Communication.Tcp.Port = (ushort)m_StandIn.Port;
            return device;
        }

        /// <summary>Waits, handling the window's messages, until the condition holds.</summary>
        private static void WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 1200 && !condition(); i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
        }

        /// <summary>
        /// An ATC6300 whose line configuration has a generator on line 2, online in manual mode: its overview enables line 2's
        /// generator Start and Stop only; Start writes the start code (0x200) at BreakerLineGenStartStopCmd (set register 7170),
        /// Stop the stop code (2); in automatic mode they are greyed.
        /// </summary>
        [Fact]
        public void Atc6300GeneratorOfLine2IsStartedAndStopped()
        {
            WindowThread.Run(() =>
            {
                AppDomain.CurrentDomain.SetData("FeedbackHandler", new TestFeedback { Answer = DialogResult.Yes });
                // one below the set's addresses, low byte first: manual mode (bit 1 of 200), no password (20524), the module trigger
                // (8433), no modules (32782-32786), the generator command register (7170)
                var device = NewDevice(TypeId.ATC6300, "unit any\nholding 199 512\nholding 20523 0\nholding 8432 0\nholding 32781 0\nholding 32783 0\nholding 32785 0\nholding 7169 0\n", Project.NewProject());
                byte[] order = System.Text.Encoding.ASCII.GetBytes("3KC9000-8TL40".PadRight(20));
                for (int i = 0; i < 27; i++) m_StandIn.HoldingRegisters[(ushort)(64521 + i)] = (ushort)(i == 0 ? 42 : i <= 10 ? order[2 * i - 2] << 8 | order[2 * i - 1] : 0);
                // the measured values (100-129) and the statuses (201-208) the overview polls
                for (ushort register = 99; register < 208; register = register == 128 ? (ushort)200 : (ushort)(register + 1)) m_StandIn.HoldingRegisters[register] = 0;
                // the user picks "Line 1 utility, line 2 generator" in the Properties view
                var lineConfiguration = device.ParameterSetProperties.Get<IProperty>("LineConfiguration");
                ((Siemens.Automation.PMC.Business.Commands.ICommand)new CommandSetItemValue(lineConfiguration, lineConfiguration.GetFilteredDropDownCollection().Single(x => x.Name == "LineConfiguration_U_G").ValueMember)).Do();
                var form = new Form { Width = 1000, Height = 700 };
                var workspace = new WorkspaceControl { Dock = DockStyle.Fill };
                form.Controls.Add(workspace);
                form.Show();
                ((INavigationContext)workspace).SetContext(new NavigationContext { Handle = device.Handle, Topic = "Overview" });
                var overview = workspace.CockpitControl.GetChild<ATCOverviewDisplayControl>();
                Runtime.Instance.SetSelectedItems(new[] { device });
                Runtime.Instance.StartRuntime(true);
                try
                {
                    WaitFor(() => overview.BarButtonStartGenLine2.Enabled);
                    Assert.True(overview.BarButtonStopGenLine2.Enabled);
                    Assert.False(overview.BarButtonStartGenLine1.Enabled || overview.BarButtonStopGenLine1.Enabled);

                    overview.BarButtonStartGenLine2.PerformClick();
                    Assert.Equal((ushort)0x200, m_StandIn.HoldingRegisters[7169]);
                    overview.BarButtonStopGenLine2.PerformClick();
                    Assert.Equal((ushort)2, m_StandIn.HoldingRegisters[7169]);

                    // automatic mode (bit 2)
                    m_StandIn.HoldingRegisters[199] = 1024;
                    WaitFor(() => !overview.BarButtonStartGenLine2.Enabled);
                    Assert.False(overview.BarButtonStartGenLine2.Enabled || overview.BarButtonStopGenLine2.Enabled);
                }
                finally
                {
                    Runtime.Instance.AbortPollingCyclesOnStop = true;
                    Runtime.Instance.StartRuntime(false);
                    Runtime.Instance.AbortPollingCyclesOnStop = false;
                    form.Close();
                }
            });
        }

        /// <summary>
        /// Upload configuration (as Mass operations runs it) of an ATC6300 whose line configuration (set register 501) has a generator
        /// on line 2: it stores the module and revision items it reads by name, takes the line configuration from the device and tags it U_G.
        /// </summary>
        [Fact]
        public void Atc6300UploadReadsLineConfiguration()
        {
            AppDomain.CurrentDomain.SetData("FeedbackHandler", new TestFeedback { Answer = DialogResult.Yes });
            // as above, plus the communication settings (401-411, 421-431) and the line configuration the upload reads
            var map = "unit any\nholding 20523 0\nholding 8432 0\nholding 32781 0\nholding 32783 0\nholding 32785 0\nholding 500 2\n";
            for (int register = 400; register < 431; register++) map += "holding " + register + " 0\n";
            var device = NewDevice(TypeId.ATC6300, map, Project.NewProject());
            byte[] order = System.Text.Encoding.ASCII.GetBytes("3KC9000-8TL40".PadRight(20));
            for (int i = 0; i < 27; i++) m_StandIn.HoldingRegisters[(ushort)(64521 + i)] = (ushort)(i == 0 ? 42 : i <= 10 ? order[2 * i - 2] << 8 | order[2 * i - 1] : 0);
            DeviceAction upload = null;
            device.CmdDeviceAction((Command)device.GetParameterSet().DictionaryCommands["UploadConfiguration"], x =>
            {
                x.DisableProgressBar = true;
                x.CheckConfiguration = false;
                x.IsQuiet = true;
                upload = x;
            });

            Assert.False(upload.Status.IsProblematic || upload.Status.IsCancelled, upload.Status.ToString());
            Assert.Equal(2, device.ParameterSetProperties.Get<IProperty>("LineConfiguration").Value.ToInt());
            Assert.Contains("U_G", device.Tags);
        }

        /// <summary>
        /// Upload configuration (as Mass operations runs it) of an ATC6500 with an RS485 module in slot 1 (set register 32865)
        /// and COM1 address 5 (401): it stores the revision items and the slots' modules through their drop-down list, then reads the set.
        /// </summary>
        [Fact]
        public void Atc6500UploadReadsModulesAndSettings()
        {
            AppDomain.CurrentDomain.SetData("FeedbackHandler", new TestFeedback { Answer = DialogResult.Yes });
            // no password (20524), the module trigger (8433), the modules (32865-32867), the layout (300) and communication settings (401-451)
            var map = "unit any\nholding 20523 0\nholding 8432 0\nholding 32864 193\nholding 32865 0\nholding 32866 0\nholding 299 0\n";
            for (int register = 400; register < 451; register++) map += "holding " + register + " " + (register == 400 ? 5 : 0) + "\n";
            var device = NewDevice(TypeId.ATC6500, map, Project.NewProject());
            byte[] order = System.Text.Encoding.ASCII.GetBytes("3KC9000-8TL50".PadRight(20));
            for (int i = 0; i < 27; i++) m_StandIn.HoldingRegisters[(ushort)(64521 + i)] = (ushort)(i == 0 ? 42 : i <= 10 ? order[2 * i - 2] << 8 | order[2 * i - 1] : 0);
            DeviceAction upload = null;
            device.CmdDeviceAction((Command)device.GetParameterSet().DictionaryCommands["UploadConfiguration"], x =>
            {
                x.DisableProgressBar = true;
                x.CheckConfiguration = false;
                x.IsQuiet = true;
                upload = x;
            });

            Assert.False(upload.Status.IsProblematic || upload.Status.IsCancelled, upload.Status.ToString());
            Assert.Equal(193, device.ParameterSetProperties.Get<IProperty>("DeviceExpansionModule1").Value.ToInt());
            Assert.Equal(5, device.ParameterSetProperties.Get<IProperty>("COM1_Address").Value.ToInt());
        }

        /// <summary>
        /// A 3VA behind a COM800 whose check finds an EFB (set register 1106): Digital output control offers the remote-controlled
        /// EFB output 0 (21 at 1321) with its state from EFB_IO_STATE (bit 0 of 1331, on; MMB_IO_STATE at 1332 off); the user
        /// switches it off and OK writes its deactivate bit (2) to EFB_MMB_OUT_REMOTE (1306).
        /// </summary>
        [Fact]
        public void Mccb3VaEfbOutputIsSwitched()
        {
            AppDomain.CurrentDomain.SetData("FeedbackHandler", new TestFeedback());
            // the COM800's identification and commands, the 3VA's identification (market, frame 160 A, ETU860, In 100 A, 3 poles, EFB),
            // its ETU's I&M 0 with firmware V4.1, its outputs' sources and I/O states
            var map = "unit any\ndevid SIEMENS\ndevid COM800\nholding 510 0\nholding 500 0\nholding 530 0\nholding 531 1\nholding 1100 1\nholding 1101 160\nholding 1102 9\nholding 1103 100\nholding 1104 3\nholding 1105 1\n" +
                "holding 1320 21\nholding 1321 0\nholding 1322 0\nholding 1323 0\nholding 1324 0\nholding 1330 1\nholding 1331 0\n";
            var project = Project.NewProject();
            var com800 = NewDevice(TypeId.COM800, map, project);
            byte[] order = System.Text.Encoding.ASCII.GetBytes("3VW9011-0AB80".PadRight(20));
            byte[] etu = System.Text.Encoding.ASCII.GetBytes("3VA2110-5KQ32-0AA0".PadRight(20) + "SN0001".PadRight(16));
            for (int i = 0; i < 27; i++)
            {
                m_StandIn.HoldingRegisters[(ushort)(64521 + i)] = (ushort)(i == 0 ? 42 : i <= 10 ? order[2 * i - 2] << 8 | order[2 * i - 1] : i == 20 ? 'V' << 8 | 3 : i == 21 ? 1 << 8 : 0);
                m_StandIn.HoldingRegisters[(ushort)(1000 + i)] = (ushort)(i >= 1 && i <= 18 ? etu[2 * i - 2] << 8 | etu[2 * i - 1] : i == 20 ? 'V' << 8 | 4 : i == 21 ? 1 << 8 : 0);
            }
            // the 3VA's device commands (1301-1308) and the COM800's (1401-1520)
            for (ushort register = 1300; register < 1520; register = register == 1307 ? (ushort)1400 : (ushort)(register + 1)) m_StandIn.HoldingRegisters[register] = 0;
            var create = new CommandNewProjectItem(project.ObjectHandler, TypeId.Sentron3VA, InsertPosition.AsChild, null, "3VA", false);
            ((Siemens.Automation.PMC.Business.Commands.ICommand)new CommandAddDeviceAndSetGateway(create, com800.Handle)).Do();
            var device = ((ICreatorCommand)create).Handles.Single().GetBody<Device>();
            bool? shownOn = null;
            var user = new Timer { Interval = 200 };
            user.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.OfType<ChangingDigitalOutputs>().FirstOrDefault();
                if (dialog == null) return;
                user.Stop();
                var box = dialog.GetChild<CheckBox>();
                shownOn = box.Checked;
                box.Checked = false;
                dialog.AcceptButton.PerformClick();
            };
            user.Start();
            DeviceAction control = null;
            try
            {
                device.CmdDeviceAction((Command)device.GetParameterSet().DictionaryCommands["DigitalOutputControl"], x =>
                {
                    x.DisableProgressBar = true;
                    x.CheckConfiguration = false;
                    x.IsQuiet = true;
                    control = x;
                });
            }
            finally
            {
                user.Dispose();
            }

            Assert.False(control.Status.IsProblematic || control.Status.IsCancelled, control.Status.ToString());
            Assert.True(shownOn);
            Assert.Equal((ushort)2, m_StandIn.HoldingRegisters[1305]);
        }
    }
}
