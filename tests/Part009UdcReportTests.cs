using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Newtonsoft.Json.Linq;
using Siemens.Automation.PMC;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.UDC.Action;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Utils;
using UdcDeviceStandIn;
using Xunit;

namespace PowerConfig.Tests
{
    /// <summary>The energy value report of a UDC device, downloaded through the action's dialog from the UDC device stand-in.</summary>
    public class Part009UdcReportTests : IDisposable
    {
        private const string UdcId = "5b1e0c3a-7d2f-4a8e-9c61-0f3b2d4e6a71";
        private const string ReportText = "time;energy\n2026-12-12T00:00:00Z;42\n";
        private readonly JObject m_Data = JObject.Parse(@"{ 'items': [ { 'id': '" + UdcId + @"', 'type_name': 'powercenter3000', 'name': 'UDC' } ],
            'job_states': [ 'running', 'finished' ], 'job_results': { 'value_report': '" + ReportText.Replace("\n", "\\n") + "' } }");
        private readonly UdcDevice m_Device;
        private readonly string m_File = Path.Combine(Path.GetTempPath(), "hA_" + Guid.NewGuid().ToString("N") + ".csv");

        public Part009UdcReportTests()
        {
            var port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            m_Device = new UdcDevice(m_Data, ((IPEndPoint)port.LocalEndpoint).Port);
            port.Stop();
            m_Device.Start();
        }

        public void Dispose()
        {
            m_Device.Dispose();
            File.Delete(m_File);
        }

        /// <summary>A UDC device in a new project, reached over HTTP at the stand-in.</summary>
        private Device CreateDevice()
        {
            Project project = Project.NewProject();
            var command = new CommandNewProjectItem(project.ObjectHandler, TypeId.UDC, InsertPosition.AsChild, project.MasterData.Handle, "UDC", false);
            ((Siemens.Automation.PMC.Business.Commands.ICommand)command).Do();
            Device device = ((ICreatorCommand)command).Handles.Single().GetBody<Device>();
            device.Handle.Communication.Tcp.HostAddress = HostAddress.FromIpAddress(IPAddress.Loopback);
            device.Handle.Communication.Tcp.HttpPort = (ushort)m_Device.BaseAddress.Port;
            return device;
        }

        /// <summary>The user picks the file and downloads: the report job is made, its result saved to the file and the job deleted.</summary>
        [Fact]
        public void EnergyValueReportIsDownloadedToTheChosenFile()
        {
            Device device = CreateDevice();
            AppDomain.CurrentDomain.SetData("FeedbackHandler", new TestFeedback(m_File) { Answer = DialogResult.Cancel });
            try
            {
                using (var dialog = new EnergyValueReportDownload(new Report(device, "Report")))
                {
                    dialog.Show();
                    dialog.Controls.OfType<SimpleButton>().Single(x => x.Text == "Download").PerformClick();
                    Assert.Equal("The report was saved.", dialog.Controls.OfType<Label>().Single().Text);
                }
            }
            finally
            {
                AppDomain.CurrentDomain.SetData("FeedbackHandler", new FeedbackHandler());
                AppDomain.CurrentDomain.SetData("FeedbackHandler", null);
            }

            Assert.Equal(ReportText, File.ReadAllText(m_File));
            Assert.Empty(m_Data["jobs"][UdcId]);
        }

        /// <summary>A UDC action run as the device menu runs it (CmdDeviceAction) reaches the device over HTTP: the reboot command is posted.</summary>
        [Fact]
        public void UdcActionRunsThroughTheDeviceCommand()
        {
            Device device = CreateDevice();
            DeviceAction action = null;
            device.CmdDeviceAction((Command)device.GetParameterSet().DictionaryCommands["Reboot"], x =>
            {
                x.DisableProgressBar = true;
                x.ValidateDevice = false;
                x.IsQuiet = true;
                x.DisableCommunicationError = true;
                x.DisableConfirmation = true;
                action = x;
            });

            Assert.False(action.Status.IsProblematic, action.Status.ToString());
            Assert.Equal(UdcId + "/2003", m_Device.ReceivedCommands.Single().Key);
        }
    }
}
