using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using ModbusDeviceStandIn;
using Siemens.Automation.PMC;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Notification;
using Siemens.Automation.PMC.Controls.Cockpits;
using Siemens.Automation.PMC.Controls.Cockpits.Value;
using Siemens.Automation.PMC.Controls.DeviceSearch;
using Siemens.Automation.PMC.Controls.DeviceSearch.TcpSubnet;
using Siemens.Automation.PMC.Utils.Network;
using Siemens.Automation.PMC.Controls.MassOperations;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Runtime;
using Xunit;

namespace PowerConfig.Tests
{
    /// <summary>009's Runtime, cockpits, device search and mass operations against the device stand-in on 127.0.0.1.</summary>
    [Collection("009 Runtime")]
    public class Part009RuntimeTests : IDisposable
    {
        // A PAC2200 on Ethernet: its identification; V_LN/Inst/Value/L1N, the float in registers 1 and 2 of its set (the
        // stand-in's 0 and 1): 230.5 V; the password protection (none), the SNTP client mode (off) and the clock (0x320).
        private const string PacMap = "unit any\ndevid SIEMENS\ndevid PAC2200\nholding 0 17254\nholding 1 32768\n" +
            "holding 65298 0\nholding 65299 0\nholding 50099 0\nholding 50100 0\nholding 799 0\nholding 800 0\n";

        private readonly ModbusDevice m_Device = new ModbusDevice(0);
        private readonly ProjectHandler m_Handler;

        public Part009RuntimeTests()
        {
            StartDevice(m_Device, "7KM2200-2EA30-1EA1", "SN2200");
            KernelSettings.Default.TimeoutForModbusTcp = 10000;
            var app = new TestApplication();
            m_Handler = app.ProjectHandler = new ProjectHandler(app);
            m_Handler.CreateProject(app);
        }

        public void Dispose()
        {
            Runtime.Instance.StartRuntime(false);
            m_Handler.Dispose();
            m_Device.Dispose();
        }

        private Project m_Project => m_Handler.Project;

        /// <summary>The stand-in as a PAC2200 whose I&amp;M 0 (register 64522 of its set, 27 registers) holds the order and serial number.</summary>
        private static void StartDevice(ModbusDevice device, string orderId, string serialNumber)
        {
            device.Load(new StringReader(PacMap));
            byte[] text = System.Text.Encoding.ASCII.GetBytes(orderId.PadRight(20) + serialNumber.PadRight(16));
            device.HoldingRegisters[64521] = 42;
            for (int i = 0; i < 26; i++) device.HoldingRegisters[(ushort)(64522 + i)] = i < 18 ? (ushort)(text[2 * i] << 8 | text[2 * i + 1]) : (ushort)0;
            // software revision V3.1
            device.HoldingRegisters[64541] = 'V' << 8 | 3;
            device.HoldingRegisters[64542] = 1 << 8;
            device.Start();
        }

        private Device NewDevice(TypeId typeId, ModbusDevice standIn)
        {
            var command = new CommandNewProjectItem(m_Project.ObjectHandler, typeId, InsertPosition.AsChild, m_Project.MasterData.Handle, "", false);
            CommandProcessor.Instance.Do(command);
            IProjectItemHandle handle = ((ICreatorCommand)command).Handles.First();
            handle.Communication.Tcp.HostAddress = HostAddress.FromIpAddress(IPAddress.Loopback);
            handle.Communication.Tcp.Port = (ushort)standIn.Port;
            return handle.GetBody<Device>();
        }

        /// <summary>A channel checked in as the cockpits do is polled from the stand-in once the device goes online, and its value published.</summary>
        [Fact]
        public void RuntimePollsAndPublishesMeasuredValue()
        {
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            Device device = NewDevice(TypeId.PAC2200, m_Device);
            var channel = device.ParameterSetChannels.Get<IRuntimeInfo>("V_LN/Inst/Value/L1N");
            var published = new ManualResetEventSlim();
            ChannelValueEventArgs value = null;
            ChannelValueEventHandler handler = (sender, e) => { value = e; published.Set(); };
            channel.CheckIn(handler, false);

            Runtime.Instance.SetSelectedItems(new[] { device });
            Runtime.Instance.StartRuntime(true);

            Assert.True(device.IsPolling);
            Assert.True(published.Wait(60000));
            // checked out as the cockpits do, so no cycle of this test's thread stays in the runtime for later tests
            channel.CheckOut(handler);
            Assert.Equal(DataTransfer.ValidData, value.DataTransfer);
            Assert.Equal(230.5, value.Value, 3);
        }

        /// <summary>The value cockpit of a device, set in the workspace's cockpit page as the main window shows it, shows the value polled from the stand-in.</summary>
        [Fact]
        public void ValueCockpitShowsPolledValue()
        {
            // on the tests' window thread, where the runtime posts the values polled, as the main window's views are on its thread
            WindowThread.Run(() =>
            {
                Device device = NewDevice(TypeId.PAC2200, m_Device);
                using (var form = new Form { Width = 600, Height = 200 })
                {
                    var page = new CockpitControl { Dock = DockStyle.Fill };
                    form.Controls.Add(page);
                    form.Show();
                    page.SetCockpit(device, device.GetParameterSet().GetCockpits()["MeasuredValues"]);
                    Runtime.Instance.SetSelectedItems(new[] { device });
                    Runtime.Instance.StartRuntime(true);

                    Cell value = Descendants(page).OfType<Cell>().Single(x => x.CellDefinition.CellInfoType == CellInfoType.ChannelValue);
                    for (int i = 0; i < 1200 && value.GetText() != "230.5 V"; i++)
                    {
                        Application.DoEvents();
                        Thread.Sleep(50);
                    }
                    Assert.Equal("230.5 V", value.GetText());
                }
            });
        }

        /// <summary>A synchronous read of the channel a crumb gives for its base (the null object, which has no value to read) ends not available.</summary>
        [Fact]
        public void ReadingTheNullChannelGivesNotAvailable()
        {
            Assert.Equal(DataTransfer.NotAvailable, new RuntimeInfoNullObject().ReadValue());
        }

        /// <summary>The mass operation setting date and time, confirmed by the user, runs over two PAC2200 on two stand-ins: each line ends finished and each device's clock is set.</summary>
        [Fact]
        public void MassOperationRunsOverTwoDevices()
        {
            var feedback = new TestFeedback { Answer = DialogResult.Yes };
            AppDomain.CurrentDomain.SetData("FeedbackHandler", feedback);
            using (var second = new ModbusDevice(0))
            using (var form = new Form())
            {
                StartDevice(second, "7KM2200-2EA30-1EA1", "SN2201");
                form.Show();
                var lines = new[] { m_Device, second }.Select(x => new MassOperationDeviceLine(NewDevice(TypeId.PAC2200, x).Handle)).ToArray();
                MassOperationType setTime = new MassOperationTypes().Single(x => x.Name == "DateAndTimeSettings");
                IParameterControl parameter = setTime.GetParameterControl(TypeId.PAC2200);

                setTime.Run(new[] { parameter }, lines, form, line => { });

                Assert.Single(feedback.Messages);
                Assert.All(lines, x => Assert.Equal(MassOperationDeviceLine.StateType.Finished, x.State));
                Assert.All(new[] { m_Device, second }, x => Assert.NotEqual(0, x.HoldingRegisters[799]));
            }
            AppDomain.CurrentDomain.SetData("FeedbackHandler", null);
        }

        private static IEnumerable<Control> Descendants(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Descendants(x)));
        }
    }
}
