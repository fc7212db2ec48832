using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using ModbusDeviceStandIn;
using Siemens.Automation.PMC;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Notification;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.DeviceSearch;
using Siemens.Automation.PMC.Utils;
using Xunit;

namespace PowerConfig.Tests
{
    /// <summary>The main window's "Search devices" panel driven as the user does, against the device stand-in on 127.0.0.1.</summary>
    public class Part009SearchPanelTests : IDisposable
    {
        private readonly ModbusDevice m_Device = new ModbusDevice(0);
        private readonly ProjectHandler m_Handler;
        private readonly int m_Timeout = KernelSettings.Default.TimeoutForModbusTcp;

        public Part009SearchPanelTests()
        {
            AppDomain.CurrentDomain.SetData("FeedbackHandler", new FeedbackHandler());
            // a PAC2200 (device identification) whose I&M 0 holds the order and serial number
            m_Device.Load(new StringReader("unit any\ndevid SIEMENS\ndevid PAC2200\n"));
            byte[] text = System.Text.Encoding.ASCII.GetBytes("7KM2200-2EA30-1EA1".PadRight(20) + "SN2200".PadRight(16));
            m_Device.HoldingRegisters[64521] = 42;
            for (int i = 0; i < 26; i++) m_Device.HoldingRegisters[(ushort)(64522 + i)] = i < 18 ? (ushort)(text[2 * i] << 8 | text[2 * i + 1]) : (ushort)0;
            m_Device.HoldingRegisters[64541] = 'V' << 8 | 3;
            m_Device.HoldingRegisters[64542] = 1 << 8;
            m_Device.Start();
            KernelSettings.Default.TimeoutForModbusTcp = 1000;
            var app = new TestApplication();
            m_Handler = app.ProjectHandler = new ProjectHandler(app);
            m_Handler.CreateProject(new NewProject("", "", "Plant"));
        }

        public void Dispose()
        {
            m_Handler.CloseProject();
            m_Device.Dispose();
            KernelSettings.Default.TimeoutForModbusTcp = m_Timeout;
            AppDomain.CurrentDomain.SetData("FeedbackHandler", null);
        }

        /// <summary>The address range and port typed into the panel, Start: the stand-in is listed; selected and added, the project holds it.</summary>
        [Fact]
        public void PanelSearchesAddressRangeListsDeviceAndAddsItToProject()
        {
            using (var form = new Form())
            {
                var panel = new SearchDevices { Dock = DockStyle.Fill, UserSettings = new SearchDevices.Settings(), ProjectHandler = m_Handler };
                form.Controls.Add(panel);
                form.Show();
                Find<TextEdit>(panel, "textEditStartAddress").Text = "127.0.0.1";
                Find<TextEdit>(panel, "textEditEndAddress").Text = "127.0.0.1";
                Find<TextEdit>(panel, "textEditPort").Text = m_Device.Port.ToString();
                Find<SimpleButton>(panel, "simpleButtonStart").PerformClick();

                var view = (GridView)Find<GridControl>(panel, "gridControlResult").MainView;
                var start = Find<SimpleButton>(panel, "simpleButtonStart");
                var watch = Stopwatch.StartNew();
                while (!start.Enabled && watch.ElapsedMilliseconds < 30000)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
                Assert.True(start.Enabled, "the search did not finish");
                Assert.Equal(1, view.RowCount);
                Assert.Equal("PAC2200", view.GetRowCellDisplayText(0, "TypeId"));
                Assert.Equal("7KM2200-2EA30-1EA1", view.GetRowCellDisplayText(0, "OrderNumber"));

                view.SelectRow(0);
                Find<SimpleButton>(panel, "simpleButtonAddToProject").PerformClick();

                IProjectItemHandle handle = Assert.Single(m_Handler.Project.Index.Items.Where(x => x.TypeId == TypeId.PAC2200));
                Assert.Equal(System.Net.IPAddress.Loopback, handle.Communication.Tcp.HostAddress.IpAddress);
                Assert.Equal(m_Device.Port, handle.Communication.Tcp.Port);
            }
        }

        private static T Find<T>(Control panel, string name) where T : Control
        {
            return Assert.IsType<T>(Assert.Single(panel.Controls.Find(name, true)));
        }
    }
}
