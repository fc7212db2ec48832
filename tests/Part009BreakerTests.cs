using System;
using System.IO;
using System.Linq;
using System.Net;
using ModbusDeviceStandIn;
using Siemens.Automation.PMC;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.BDS.Action;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Cockpits;
using Siemens.Automation.PMC.Controls.Cockpits.MessageLog;
using Siemens.Automation.PMC.Controls.Navigation;
using Xunit;

namespace PowerConfig.Tests
{
    /// <summary>Device actions of a 3WL breaker (its COM35 module speaks Modbus TCP) against the device stand-in on 127.0.0.1, run through Device.CmdDeviceAction as the program runs them.</summary>
    public class Part009BreakerTests : IDisposable
    {
        // The breaker's registers as the stand-in counts them (the set's RegisterAddress - 1): what the device validation
        // reads (trip unit 4, COM module present, a COM35 module with firmware 4.1.0.0, write protection off), then the
        // demand period (30 on the device, 15 in a new project) and the ten daylight saving periods.
        private const string Map = "unit 126\n" +
            "holding 0 0\nholding 1 4\nholding 2 0\nholding 3 0\nholding 4 0\nholding 5 0\nholding 6 0\nholding 7 0\nholding 8 0\n" +
            "holding 9 0\nholding 10 0\nholding 11 0\nholding 12 1\nholding 13 1\nholding 14 13361\nholding 15 12336\nholding 16 0\n" +
            "holding 100 30\n" +
            // the protection parameters the trip curve view draws (Ir, tr in s, I4t, Isd, tsd in ms, I2t, Ii)
            "holding 130 1000\nholding 131 10\nholding 132 0\nholding 133 3000\nholding 134 100\nholding 135 0\nholding 136 8000\n" +
            // the message log: two trips (codes 3 and 5) and a warning (code 7), each with its time as S7 date and time
            "holding 200 3\nholding 201 9729\nholding 202 528\nholding 203 0\nholding 204 0\n" +
            "holding 205 5\nholding 206 9729\nholding 207 265\nholding 208 0\nholding 209 0\n" +
            "holding 300 7\nholding 301 9729\nholding 302 274\nholding 303 0\nholding 304 0\n";

        private readonly ModbusDevice m_StandIn = new ModbusDevice(0);
        private DeviceAction m_Action;

        public Part009BreakerTests()
        {
            m_StandIn.Load(new StringReader(Map));
            // 101-120 and the waveform's view, storage, meter and trigger settings (420-503), which an upload reads too
            for (ushort register = 101; register <= 503; register = register == 120 ? (ushort)420 : (ushort)(register + 1))
            {
                m_StandIn.HoldingRegisters[register] = 0;
            }
            m_StandIn.Start();
            KernelSettings.Default.TimeoutForModbusTcp = 10000;
        }

        public void Dispose()
        {
            m_StandIn.Dispose();
            AppDomain.CurrentDomain.SetData("FeedbackHandler", null);
        }

        /// <summary>A 3WL (or a breaker of the type given) added to a new project, reached over Ethernet at the stand-in (a 3WL's default Modbus address 126).</summary>
        private Device NewBreaker(TypeId? typeId = null, ModbusDevice standIn = null)
        {
            var project = Project.NewProject();
            ICreatorCommand command = new CommandNewProjectItem(project.ObjectHandler, typeId ?? TypeId.Sentron3WL, InsertPosition.AsChild, null, "CB1", false);
            command.Do();
            var device = command.Handles.First().GetBody<Device>();
            // the PC interface the user picks in the communication settings (an internal setter)
            typeof(CommunicationParameters).GetProperty("PCInterface", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(device.Handle.Communication, "Ethernet");
            device.Handle.Communication.Tcp.HostAddress = HostAddress.FromIpAddress(IPAddress.Loopback);
            device.Handle.Communication.Tcp.Port = (ushort)(standIn ?? m_StandIn).Port;
            return device;
        }

        /// <summary>Runs a command of the device's set without dialogs, as a mass operation does (its confirmation answers itself when quiet).</summary>
        private bool Run(Device device, string command, Action<DeviceAction> init = null)
        {
            device.CmdDeviceAction((Command)device.GetParameterSet().DictionaryCommands[command], action =>
            {
                m_Action = action;
                action.DisableProgressBar = true;
                action.CheckConfiguration = false;
                action.IsQuiet = true;
                action.DisableCommunicationError = true;
                init?.Invoke(action);
            });
            return device.CmdDeviceActionSucceed;
        }

        /// <summary>The last action's error and the messages shown, for a failed run.</summary>
        private string Diag() => m_Action?.Status?.Error + " " + string.Join("|", ((TestFeedback)AppDomain.CurrentDomain.GetData("FeedbackHandler"))?.Messages ?? new System.Collections.Generic.List<string>());

        private static void Set(Device device, string name, object value)
        {
            ((Siemens.Automation.PMC.Business.Commands.ICommand)new CommandSetItemValue(device.ParameterSetProperties.Get<IProperty>(name), value)).Do();
        }

        [Fact]
        public void ParametersAreUploadedChangedAndDownloaded()
        {
            var device = NewBreaker();
            var demandPeriod = device.ParameterSetProperties.Get<IProperty>("ParaDemandPeriodLength");
            Assert.Equal(15, demandPeriod.Value.ToInt());

            Assert.True(Run(device, "UploadConfiguration"));
            Assert.Equal(30, demandPeriod.Value.ToInt());
            // the validation found the COM35 module the device reports
            Assert.Equal(3, device.ParameterSetProperties.Get<IProperty>("COM").Value.ToInt());
            Assert.Equal(EditStatusEnum.Synchron, device.EditStatus);

            Set(device, "ParaDemandPeriodLength", 60);
            Assert.True(Run(device, "DownloadConfiguration"));
            Assert.Equal((ushort)60, m_StandIn.HoldingRegisters[100]);
            // the values read back after the download equal the project's
            Assert.Equal(EditStatusEnum.Synchron, device.EditStatus);
        }
    
        /// <summary>A 3WL whose trip unit is type 22 is uploaded: its device check reads the trip unit's firmware (set registers 18-19, V1.0.4 here) and takes it for an ETU776 (7).</summary>
        [Fact]
        public void BreakerWithTripUnit22IsUploaded()
        {
            m_StandIn.HoldingRegisters[1] = 22;
            m_StandIn.HoldingRegisters[17] = 'V' << 8 | 1;
            m_StandIn.HoldingRegisters[18] = 4;
            var device = NewBreaker();
            Set(device, "ETU", 7);

            Assert.True(Run(device, "UploadConfiguration"), m_Action.Status.ToString());
            Assert.Equal(7, device.ParameterSetProperties.Get<IProperty>("ETU").Value.ToInt());
        }

        /// <summary>
        /// Upload and Download security settings of a 3WL (the Security view's): the IP whitelist (20 entries of IP address,
        /// subnet mask and status word from set register 41401; one entry here, off) is read, the empty entries left out; the
        /// entry switched on in the view (its Active box ticked, still in edit when the download starts) is written with its address,
        /// subnet mask and status word (bit 0 on, bit 15 valid); the download writes at unit 255, as every action's master on Ethernet does.
        /// </summary>
        [Fact]
        public void SecuritySettingsAreUploadedAndDownloaded()
        {
            ushort[] whitelist = { 0x0A00, 0x0005, 0xFF00, 0x0000, 0x8000 };
            for (ushort register = 41400; register < 41500; register++) m_StandIn.HoldingRegisters[register] = register < 41405 ? whitelist[register - 41400] : (ushort)0;
            m_StandIn.HoldingRegisters[41310] = 0;
            m_StandIn.HoldingRegisters[41311] = 0;
            m_StandIn.AnyUnit = true;
            var device = NewBreaker();
            Assert.True(Run(device, "UploadSecuritySettings"), m_Action.Status.ToString());
            var entry = ((Siemens.Automation.PMC.Business.Devices.Sentron3WL.Sentron3WLDevice)device).lstWhitelisting.Single();
            Assert.Equal(new object[] { "10.0.0.5", "255.0.0.0", false }, new object[] { entry.IPaddress, entry.subnet, entry.status });

            using (var form = new System.Windows.Forms.Form())
            {
                var page = new CockpitControl();
                form.Controls.Add(page);
                form.Show();
                page.SetCockpit(device, device.GetParameterSet().GetCockpits()["Security"]);
                var grid = ControlExtensions.GetChild<Siemens.Automation.PMC.Controls.Cockpits.Security.IPwhitelisting>(page).GetChild<System.Windows.Forms.DataGridView>();
                // the grid shows all its columns: its table is as wide as the grid
                Assert.True(grid.Parent.Width >= grid.Right && grid.DisplayedColumnCount(false) == 3, grid.Bounds + " " + grid.Parent.Bounds);
                // the user clicks the entry's Active box: the cell shows the tick, still in edit
                grid.CurrentCell = grid[2, 0];
                grid.BeginEdit(false);
                ((System.Windows.Forms.IDataGridViewEditingCell)grid.CurrentCell).EditingCellFormattedValue = true;
                grid.NotifyCurrentCellDirty(true);
                Assert.True(Run(device, "DownloadSecuritySettings"), m_Action.Status.ToString());
            }
            Assert.Equal(new ushort[] { 0x0A00, 0x0005, 0xFF00, 0x0000, 0x8001 }, Enumerable.Range(41400, 5).Select(x => m_StandIn.HoldingRegisters[(ushort)x]));
        }

        [Fact]
        public void MessageLogListsTripsAndWarningsByTime()
        {
            var device = NewBreaker();

            Assert.True(Run(device, "ReadMessageLog"));
            var messages = ((IReadMessageLog)m_Action).Messages.ToArray();

            // the slots the device leaves empty give no entry; the others come ordered by their time
            Assert.Equal(new[] { new DateTime(2026, 1, 1, 9, 0, 0), new DateTime(2026, 1, 1, 12, 0, 0), new DateTime(2026, 1, 2, 10, 0, 0) }, messages.Select(x => x.DateTime));
            Assert.Equal(new[] { MessageLogType.Alarm, MessageLogType.Warning, MessageLogType.Alarm }, messages.Select(x => x.Type).ToArray());
        }
    
        [Fact]
        public void WriteProtectedBreakerIsNotWritten()
        {
            var device = NewBreaker();
            Assert.True(Run(device, "UploadConfiguration"));
            Set(device, "ParaDemandPeriodLength", 60);
            // the breaker's write protection (any value but 1 in its register)
            m_StandIn.HoldingRegisters[10] = 2;

            Assert.False(Run(device, "DownloadConfiguration"));
            Assert.True(m_Action.Status.Error.Is<FirmwareWriteProtectionError>());
            Assert.Equal((ushort)30, m_StandIn.HoldingRegisters[100]);
        }

        [Fact]
        public void DaylightSavingPeriodWithoutEndIsNotDownloaded()
        {
            var device = NewBreaker();
            Set(device, "DaylightSaving1_StartTime", 100);
            Set(device, "ParaDemandPeriodLength", 60);

            Assert.False(Run(device, "DownloadConfiguration"));
            Assert.True(m_Action.Status.Error.Is<invalidDaylightSettings>());
            Assert.Equal((ushort)30, m_StandIn.HoldingRegisters[100]);
        }

        [Fact]
        public void DownloadStoppedByUserEndsStopped()
        {
            var device = NewBreaker();
            Set(device, "ParaDemandPeriodLength", 60);

            // the user presses Stop on the action's progress bar at its first step
            Run(device, "DownloadConfiguration", action => action.Progress += (s, e) => action.Stop());
            Assert.False(device.CmdDeviceActionSucceed);
            Assert.True(device.CmdDeviceActionStoppedByUser);
            Assert.Equal((ushort)30, m_StandIn.HoldingRegisters[100]);
        }
    
        [Fact]
        public void MessageLogCockpitListsTheBreakersMessages()
        {
            var device = NewBreaker();
            Assert.True(Run(device, "UploadConfiguration"));
            var form = new System.Windows.Forms.Form { Width = 900, Height = 600 };
            var workspace = new WorkspaceControl { Dock = System.Windows.Forms.DockStyle.Fill };
            form.Controls.Add(workspace);
            form.Show();

            // the user opens the breaker's message log view (the Views menu's item tagged CockpitMessageLog)
            var view = device.GetParameterSet().GetCockpits().Values.Single(x => x.CompareId == "CockpitMessageLog");
            ((INavigationContext)workspace).SetContext(new NavigationContext { Handle = device.Handle, Topic = view.Topic });
            var cockpit = workspace.CockpitControl.GetChild<MessageLogDisplayControl>();
            Assert.NotNull(cockpit);

            // online, the first trip slot's value comes in: the cockpit reads the whole log
            device.CommunicationChannel.Connect();
            var firstTrip = device.ParameterSetChannels.Get<Siemens.Automation.PMC.Runtime.IRuntimeInfo>("DS51/DiagTripLog/Diag_1st_Trip");
            firstTrip.UpdateData(firstTrip.GetChannelValue());
            System.Windows.Forms.Application.DoEvents();

            var grid = cockpit.GetChild<DevExpress.XtraGrid.GridControl>();
            var rows = ((System.Collections.IEnumerable)grid.DataSource).Cast<IMessageLogEntry>().ToArray();
            Assert.Equal(new[] { new DateTime(2026, 1, 1, 9, 0, 0), new DateTime(2026, 1, 1, 12, 0, 0), new DateTime(2026, 1, 2, 10, 0, 0) }, rows.Select(x => x.DateTime).OrderBy(x => x).ToArray());
            device.CommunicationChannel.Disconnect();
            form.Close();
        }

        /// <summary>
        /// Device > Output > I/O module 2 > Output 0, then Reset output, of a 3WA: with the output configured for remote use
        /// (48 in its configuration) the module's output command is written, 1 then 0; configured as an input (32), the user
        /// is told that the outputs can't be set from here, and nothing is written.
        /// </summary>
        [Fact]
        public void Sentron3WAOutputIsSetAndResetWhenConfiguredForRemoteUse()
        {
            var feedback = new TestFeedback();
            AppDomain.CurrentDomain.SetData("FeedbackHandler", feedback);
            try
            {
                using (var standIn = new ModbusDevice(0))
                {
                    // a 3WA's identification; the registers its device check reads all 0 (set registers 1-1100, 41991-44290)
                    standIn.Load(new StringReader("unit any\ndevid Vendor\ndevid 3WA\ndevid V1.0\n"));
                    foreach (int register in Enumerable.Range(0, 1100).Concat(Enumerable.Range(41990, 2300)))
                        standIn.HoldingRegisters[(ushort)register] = 0;
                    // I/O module 2's output 0 configuration (set register 911) and its output command (set register 742)
                    standIn.HoldingRegisters[910] = 48;
                    standIn.HoldingRegisters[741] = 7;
                    standIn.Start();
                    var device = NewBreaker(TypeId.Sentron3WA, standIn);
                    const string notSettable = "The inputs and outputs cannot be set or reset from this program.";

                    Assert.True(Run(device, "SetOutputIoModule1Output0"));
                    Assert.Equal((ushort)1, standIn.HoldingRegisters[741]);
                    Assert.True(Run(device, "ResetOutputIoModule1Output0"));
                    Assert.Equal((ushort)0, standIn.HoldingRegisters[741]);
                    Assert.DoesNotContain(notSettable, feedback.Messages);

                    standIn.HoldingRegisters[910] = 32;
                    standIn.HoldingRegisters[741] = 7;
                    Assert.False(Run(device, "SetOutputIoModule1Output0"));
                    Assert.True(m_Action.Status.IsCancelled);
                    Assert.Contains(notSettable, feedback.Messages);
                    Assert.Equal((ushort)7, standIn.HoldingRegisters[741]);
                }
            }
            finally
            {
                AppDomain.CurrentDomain.SetData("FeedbackHandler", null);
            }
        }

        /// <summary>A 3WA whose address answers with another product code (a PAC3200 here): its device check fails, and the output command is not written.</summary>
        [Fact]
        public void Sentron3WAOutputIsNotSetOnAnotherDevice()
        {
            AppDomain.CurrentDomain.SetData("FeedbackHandler", new TestFeedback());
            using (var standIn = new ModbusDevice(0))
            {
                standIn.Load(new StringReader("unit any\ndevid Vendor\ndevid PAC3200\ndevid V1.0\n"));
                foreach (int register in Enumerable.Range(0, 1100).Concat(Enumerable.Range(41990, 2300)))
                    standIn.HoldingRegisters[(ushort)register] = 0;
                standIn.HoldingRegisters[910] = 48;
                standIn.HoldingRegisters[741] = 7;
                standIn.Start();

                Assert.False(Run(NewBreaker(TypeId.Sentron3WA, standIn), "SetOutputIoModule1Output0"));
                Assert.Equal((ushort)7, standIn.HoldingRegisters[741]);
            }
        }

        /// <summary>Print parameter of a 3WL: each row the report prints has its caption (the protection functions' switches that only a SIMARIS import writes are hidden).</summary>
        [Fact]
        public void PrintParameterRowsHaveTheirCaptions()
        {
            var report = new Siemens.Automation.PMC.Controls.Reports.CockpitAllPropertiesReport(new System.Collections.Generic.List<IProjectItemHandle> { NewBreaker().Handle }, new Siemens.Automation.PMC.Utils.FeedbackProgressToken("", false));

            // the page as the print to file writes it: a row without a caption shows only its value
            var page = (string)typeof(DevExpress.XtraReports.UI.XtraReport).GetMethod("ToText", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(report, new object[] { 1 });
            Assert.Contains("Instantaneous pickup current Ii\t8000", page);
            Assert.DoesNotContain("1", page.Split('\n').Select(x => x.TrimEnd('\r')));
        }

        /// <summary>
        /// An ATC6300 in manual mode: line 1's breaker button in its overview (the view's line breaker, Open as the button
        /// runs it) checks the controller and writes the open command to the set's breaker command register 302.
        /// </summary>
        [Fact]
        public void Atc6300LineBreakerIsOpened()
        {
            // one below the set's addresses: no password (20524), the module trigger (8433), no modules (32782-32786), the breaker command register
            foreach (ushort register in new ushort[] { 20523, 8432, 32781, 32783, 32785, 301 }) m_StandIn.HoldingRegisters[register] = 0;
            // I&M 0 (set register 64522): manufacturer 42 and the ATC6300's order number
            byte[] order = System.Text.Encoding.ASCII.GetBytes("3KC9000-8TL40".PadRight(20));
            for (int i = 0; i < 27; i++) m_StandIn.HoldingRegisters[(ushort)(64521 + i)] = (ushort)(i == 0 ? 42 : i <= 10 ? order[2 * i - 2] << 8 | order[2 * i - 1] : 0);
            var project = Project.NewProject();
            ICreatorCommand command = new CommandNewProjectItem(project.ObjectHandler, TypeId.ATC6300, InsertPosition.AsChild, null, "ATC", false);
            command.Do();
            var device = command.Handles.First().GetBody<Device>();
            device.Handle.Communication.Tcp.HostAddress = HostAddress.FromIpAddress(IPAddress.Loopback);
            device.Handle.Communication.Tcp.Port = (ushort)m_StandIn.Port;
            device.Handle.Communication.ModbusAddress = 126;

            new Siemens.Automation.PMC.Business.Devices.ATC6300.Action.Atc6300LineBreaker(device, 1).Open();

            Assert.True(device.CmdDeviceActionSucceed);
            Assert.Equal((ushort)Siemens.Automation.PMC.Business.Devices.ATC6300.OpenClose.OpenBreaker1, m_StandIn.HoldingRegisters[301]);
        }

        /// <summary>
        /// A TD500 on the RS485 bus behind a PAC4200's Modbus gateway (the gateway at the stand-in), its trip unit ready or not (bit 1 of
        /// its state, set registers 101-102), whose Deactivate ETU, Reset test log or Activate ETU command (no register of the map) the
        /// device refuses: the action fails, though the state it then reads comes in well.
        /// </summary>
        [Theory]
        [InlineData("DeactivateETU", 2)]
        [InlineData("ResetTestLog", 2)]
        [InlineData("ActivateETU", 0)]
        public void TdEtuAndTestLogCommandsFailWhenTheSendFails(string action, int state)
        {
            AppDomain.CurrentDomain.SetData("FeedbackHandler", new TestFeedback());
            var standIn = new ModbusDevice(0);
            standIn.Load(new StringReader("unit any\nholding 100 " + state + "\nholding 101 " + state + "\n"));
            standIn.Start();
            using (standIn)
            {
                Project project = Project.NewProject();
                ICreatorCommand gatewayCommand = new CommandNewProjectItem(project.ObjectHandler, TypeId.PAC4200, InsertPosition.AsChild, project.MasterData.Handle, "Gateway", false);
                gatewayCommand.Do();
                IProjectItemHandle gateway = gatewayCommand.Handles.Single();
                gateway.Communication.Tcp.HostAddress = HostAddress.FromIpAddress(IPAddress.Loopback);
                gateway.Communication.Slot1 = (int)ModuleSlotType.SlotRS485;
                gateway.Communication.Rs485.Protocol = SerialProtocolType.GatewayModbus;
                gateway.Communication.Tcp.GatewayPort = (ushort)standIn.Port;
                ICreatorCommand command = new CommandNewProjectItem(project.ObjectHandler, TypeId.TD500, InsertPosition.AsChild, project.MasterData.Handle, "TD", false);
                command.Do();
                IProjectItemHandle handle = command.Handles.Single();
                // the PC interface the user picks in the communication settings (an internal setter) and the gateway it goes over
                typeof(CommunicationParameters).GetProperty("PCInterface", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(handle.Communication, "OverGateway");
                handle.GatewayParentId = gateway.ObjectId;

                // (its identification, which the device check reads, left out of the map)
                Assert.False(Run(handle.GetBody<Device>(), action, x => x.ValidateDevice = false));
            }
        }

        /// <summary>A COM800 on a stand-in of its own at 127.0.0.1: its identification (device identification, I&amp;M 0 with order number and firmware V3.1), not in update mode.</summary>
        private static ModbusDevice StartCom800(string map = "")
        {
            var standIn = new ModbusDevice(0);
            standIn.Load(new StringReader("unit any\ndevid SIEMENS\ndevid COM800\nholding 510 0\n" + map));
            byte[] order = System.Text.Encoding.ASCII.GetBytes("3VW9011-0AB80".PadRight(20));
            standIn.HoldingRegisters[64521] = 42;
            for (int i = 0; i < 10; i++) standIn.HoldingRegisters[(ushort)(64522 + i)] = (ushort)(order[2 * i] << 8 | order[2 * i + 1]);
            for (int i = 11; i < 27; i++) standIn.HoldingRegisters[(ushort)(64521 + i)] = 0;
            standIn.HoldingRegisters[64541] = 'V' << 8 | 3;
            standIn.HoldingRegisters[64542] = 1 << 8;
            // the device commands (set registers 1401-1520)
            for (ushort register = 1400; register < 1520; register++) standIn.HoldingRegisters[register] = 0;
            // slot 1 empty: its module's I&M 0 (set registers 1601-1627) reads zeros
            for (ushort register = 1600; register < 1627; register++) standIn.HoldingRegisters[register] = 0;
            standIn.Start();
            return standIn;
        }

        /// <summary>A device of the type added to a new project, reached over Ethernet at the stand-in.</summary>
        private static Device NewDevice(TypeId typeId, ModbusDevice standIn, Project project)
        {
            ICreatorCommand command = new CommandNewProjectItem(project.ObjectHandler, typeId, InsertPosition.AsChild, null, "D1", false);
            command.Do();
            var device = command.Handles.First().GetBody<Device>();
            typeof(CommunicationParameters).GetProperty("PCInterface", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(device.Handle.Communication, "Ethernet");
            device.Handle.Communication.Tcp.HostAddress = HostAddress.FromIpAddress(IPAddress.Loopback);
            device.Handle.Communication.Tcp.Port = (ushort)standIn.Port;
            return device;
        }

        /// <summary>A COM800's Set blinking mode, Include and Exclude breaker and Reset to factory defaults each write their command register.</summary>
        [Fact]
        public void Com800CommandsWriteTheirRegisters()
        {
            AppDomain.CurrentDomain.SetData("FeedbackHandler", new TestFeedback());
            using (var standIn = StartCom800())
            {
                var device = NewDevice(TypeId.COM800, standIn, Project.NewProject());

                Assert.True(Run(device, "SetBlinkingMode"), Diag());
                Assert.Equal((ushort)0x815, standIn.HoldingRegisters[1514]);
                Assert.True(Run(device, "IncludeBreaker", x => { ((IncludeBreaker)x).OrderNumber = "3VA2110-5KQ32-0AA0"; ((IncludeBreaker)x).SerialNumber = "SN0001"; }), Diag());
                Assert.Equal((ushort)('3' << 8 | 'V'), standIn.HoldingRegisters[1480]);
                Assert.True(Run(device, "ExcludeBreaker", x => { ((ExcludeBreaker)x).OrderNumber = "3VA2110-5KQ32-0AA0"; ((ExcludeBreaker)x).SerialNumber = "SN0001"; }), Diag());
                Assert.Equal((ushort)('3' << 8 | 'V'), standIn.HoldingRegisters[1460]);
                Assert.True(Run(device, "ResetToFactoryDefaults"), Diag());
                Assert.Equal((ushort)0x815, standIn.HoldingRegisters[1515]);
            }
        }

        /// <summary>A 3VA below a COM800: its Set blinking mode, EFB test activate and deactivate and RCD test each write their command register through the COM800.</summary>
        [Fact]
        public void Mccb3VaCommandsWriteTheirRegisters()
        {
            AppDomain.CurrentDomain.SetData("FeedbackHandler", new TestFeedback());
            // the 3VA's identification as in the trip log view's test (market, frame 160 A, ETU860, In 100 A, 3 poles, no EFB; its
            // ETU's I&M 0 with firmware V4.1), COM state 0, RCD supplied (bit 0 of set register 532) and its device commands (1301-1304)
            var im0 = new ushort[27];
            byte[] order = System.Text.Encoding.ASCII.GetBytes("3VA2110-5KQ32-0AA0".PadRight(20) + "SN0001".PadRight(16));
            for (int i = 0; i < 18; i++) im0[1 + i] = (ushort)(order[2 * i] << 8 | order[2 * i + 1]);
            im0[20] = 'V' << 8 | 4;
            im0[21] = 1 << 8;
            var map = "holding 500 0\nholding 530 0\nholding 531 1\nholding 1100 1\nholding 1101 160\nholding 1102 9\nholding 1103 100\nholding 1104 3\nholding 1105 0\n" +
                string.Concat(im0.Select((x, i) => $"holding {1000 + i} {x}\n")) + "holding 1300 0\nholding 1301 0\nholding 1302 0\nholding 1303 0\n";
            using (var standIn = StartCom800(map))
            {
                var project = Project.NewProject();
                var com800 = NewDevice(TypeId.COM800, standIn, project);
                var create = new CommandNewProjectItem(project.ObjectHandler, TypeId.Sentron3VA, InsertPosition.AsChild, null, "3VA", false);
                ((Siemens.Automation.PMC.Business.Commands.ICommand)new CommandAddDeviceAndSetGateway(create, com800.Handle)).Do();
                var device = ((ICreatorCommand)create).Handles.Single().GetBody<Device>();

                Assert.True(Run(device, "SetBlinkingMode"), Diag());
                Assert.Equal((ushort)0x815, standIn.HoldingRegisters[1302]);
                Assert.True(Run(device, "ActivateEFBTest"), Diag());
                Assert.Equal((ushort)0x815, standIn.HoldingRegisters[1300]);
                Assert.True(Run(device, "DeactivateEFBTest"), Diag());
                Assert.Equal((ushort)0x815, standIn.HoldingRegisters[1301]);
                // the breaker trips by the remote test once the command is written (bit 4 of its RCD state)
                var trip = System.Threading.Tasks.Task.Run(() =>
                {
                    for (int i = 0; i < 1200 && standIn.HoldingRegisters[1303] != 0x815; i++) System.Threading.Thread.Sleep(50);
                    standIn.HoldingRegisters[531] = 0x11;
                });
                Assert.True(Run(device, "RCDTest"), Diag());
                trip.Wait();
                Assert.Equal((ushort)0x815, standIn.HoldingRegisters[1303]);
            }
        }

        /// <summary>A 3VA below a COM800 without a COM module of its own, its ETU with firmware V4.2: its device check (the one that probes for an MMB) passes and Set blinking mode writes its command.</summary>
        [Fact]
        public void Mccb3VaWithEtuFirmware42PassesItsDeviceCheck()
        {
            AppDomain.CurrentDomain.SetData("FeedbackHandler", new TestFeedback());
            var im0 = new ushort[27];
            byte[] order = System.Text.Encoding.ASCII.GetBytes("3VA2110-5KQ32-0AA0".PadRight(20) + "SN0001".PadRight(16));
            for (int i = 0; i < 18; i++) im0[1 + i] = (ushort)(order[2 * i] << 8 | order[2 * i + 1]);
            im0[20] = 'V' << 8 | 4;
            im0[21] = 2 << 8;
            var map = "holding 500 0\nholding 530 0\nholding 531 1\nholding 1100 1\nholding 1101 160\nholding 1102 9\nholding 1103 100\nholding 1104 3\nholding 1105 0\n" +
                string.Concat(im0.Select((x, i) => $"holding {1000 + i} {x}\n")) + "holding 1300 0\nholding 1301 0\nholding 1302 0\nholding 1303 0\n";
            using (var standIn = StartCom800(map))
            {
                var project = Project.NewProject();
                var com800 = NewDevice(TypeId.COM800, standIn, project);
                var create = new CommandNewProjectItem(project.ObjectHandler, TypeId.Sentron3VA, InsertPosition.AsChild, null, "3VA", false);
                ((Siemens.Automation.PMC.Business.Commands.ICommand)new CommandAddDeviceAndSetGateway(create, com800.Handle)).Do();
                var device = ((ICreatorCommand)create).Handles.Single().GetBody<Device>();

                Assert.True(Run(device, "SetBlinkingMode"), Diag());
                Assert.Equal((ushort)0x815, standIn.HoldingRegisters[1302]);
            }
        }

        /// <summary>
        /// A message of a breaker's log (event 24796, arc flash protection changed) whose old mode (escort value 1) has the arc flash
        /// mode bit (bit 0) set and whose new mode (escort value 0) has it clear reads as the change from active to inactive.
        /// </summary>
        [Fact]
        public void ArcFlashProtectionChangeReadsTheModeBit()
        {
            var content = new byte[20].Concat(new byte[] { 0x60, 0xDC, 0, 2, 0x00, 0x01 }).ToArray();
            var entry = MessageLogEntryFactory.CreateMessageLogEntry(content, false);
            Assert.Equal("Arc flash protection changed from Active to Inactive", entry.Text);
        }

        /// <summary>A trip log view made by its parameterless constructor (as the designer makes it, with no workbench) is disposed.</summary>
        [Fact]
        public void TripLogViewWithoutWorkbenchIsDisposed()
        {
            var view = new TripLogDisplayControl();
            view.Dispose();
            Assert.True(view.IsDisposed);
        }

        /// <summary>A DSP800's Set blinking mode writes the ping command (at the boot address 255) and, once the blinking box closes, the stop.</summary>
        [Fact]
        public void Dsp800BlinkingModeWritesItsRegister()
        {
            AppDomain.CurrentDomain.SetData("FeedbackHandler", new TestFeedback());
            using (var standIn = new ModbusDevice(0))
            {
                // not in update mode (set register 511), its I&M 0 (order number, firmware V1.0) and the ping command (1501)
                standIn.Load(new StringReader("unit any\ndevid SIEMENS\ndevid DSP800\nholding 510 0\nholding 1500 0\nholding 65298 0\nholding 65299 0\n"));
                byte[] order = System.Text.Encoding.ASCII.GetBytes("7KM8000-0AA00-0AA0".PadRight(20));
                standIn.HoldingRegisters[64521] = 42;
                for (int i = 0; i < 10; i++) standIn.HoldingRegisters[(ushort)(64522 + i)] = (ushort)(order[2 * i] << 8 | order[2 * i + 1]);
                for (int i = 11; i < 27; i++) standIn.HoldingRegisters[(ushort)(64521 + i)] = 0;
                standIn.HoldingRegisters[64541] = 'V' << 8 | 1;
                standIn.Start();
                var device = NewDevice(TypeId.DSP800, standIn, Project.NewProject());

                Assert.True(Run(device, "SetBlinkingMode"), Diag());
                Assert.Equal((ushort)1, standIn.HoldingRegisters[1500]);
            }
        }
    }
}
