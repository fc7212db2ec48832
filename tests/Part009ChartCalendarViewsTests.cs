using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Siemens.Automation.PMC;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Cockpits;
using Siemens.Automation.PMC.Controls.Navigation;
using Xunit;

namespace PowerConfig.Tests
{
    /// <summary>A UDC's configuration uploaded from the UDC device stand-in, shown in its Properties view.</summary>
    public class Part009ChartCalendarViewsTests
    {
        /// <summary>The upload takes the device's firmware (parameter 17), which the Properties view shows as the value of its Firmware line, under the General category.</summary>
        [Fact]
        public void UdcUploadShowsTheFirmware()
        {
            WindowThread.Run(() =>
            {
                var app = new TestApplication();
                var handler = app.ProjectHandler = new ProjectHandler(app);
                handler.CreateProject(new NewProject("", "", "Plant"));
                AppDomain.CurrentDomain.SetData("FeedbackHandler", new TestFeedback { Answer = DialogResult.Yes });
                var command = new CommandNewProjectItem(handler.Project.ObjectHandler, TypeId.UDC, InsertPosition.AsChild, handler.Project.MasterData.Handle, "UDC", false);
                CommandProcessor.Instance.Do(command);
                Device device = ((ICreatorCommand)command).Handles.Single().GetBody<Device>();
                // the device answers every parameter and data point of its set, its order number (8) and its firmware V2.1.0 (17)
                const string udcId = "5b1e0c3a-7d2f-4a8e-9c61-0f3b2d4e6a71";
                var values = new JArray(device.ParameterSetProperties.GetAll<IDeviceProperty>().Cast<IDeviceProperty>().Select(x => new JObject { ["id"] = x.SourceID.ToString(), ["internal_name"] = x.Name, ["value"] = "0" }));
                values.Add(new JObject { ["id"] = "8", ["internal_name"] = "OrderNumber", ["value"] = "7KN1310-0MC00-0AA8" });
                values.Add(new JObject { ["id"] = "17", ["internal_name"] = "Firmware", ["value"] = "V2.1.0" });
                var data = new JObject { ["items"] = JArray.Parse("[ { 'id': '" + udcId + "', 'type_name': 'powercenter3000', 'name': 'UDC' } ]"),
                    ["parameters"] = new JObject { [udcId] = values }, ["datapoints"] = new JObject { [udcId] = values.DeepClone() } };
                var port = new TcpListener(IPAddress.Loopback, 0);
                port.Start();
                using (var standIn = new UdcDeviceStandIn.UdcDevice(data, ((IPEndPoint)port.LocalEndpoint).Port))
                using (var form = new Form { Width = 900, Height = 600 })
                {
                    port.Stop();
                    standIn.Start();
                    device.Handle.Communication.Tcp.HostAddress = HostAddress.FromIpAddress(IPAddress.Loopback);
                    device.Handle.Communication.Tcp.HttpPort = (ushort)standIn.BaseAddress.Port;
                    device.ParameterSetProperties.Get<IProperty>("Firmware").SetValueRaw("2.0");
                    DeviceAction upload = null;
                    device.CmdDeviceAction((Command)device.GetParameterSet().DictionaryCommands["UploadConfiguration"], x =>
                    {
                        x.DisableProgressBar = true;
                        x.IsQuiet = true;
                        upload = x;
                    });
                    Assert.False(upload.Status.IsProblematic, upload.Status.ToString());

                    var workspace = new WorkspaceControl { Dock = DockStyle.Fill, ProjectHandler = handler };
                    form.Controls.Add(workspace);
                    form.Show();
                    ((INavigationContext)workspace).SetContext(new NavigationContext { Handle = device.Handle, Topic = "Properties" });
                    ItemNodeContainer lines = Descendants(workspace).OfType<ItemGrid>().Single().ItemNodeContainer;
                    var line = lines.GetPotentialVisibleLines().Single(x => x.Name == "Firmware");
                    Assert.Equal("1 False 2.1", line.Level + " " + line.IsCategory + " " + lines.GetItemNode(device.ParameterSetProperties.Get<IProperty>("Firmware")).Content);
                }
                AppDomain.CurrentDomain.SetData("FeedbackHandler", null);
                handler.CloseProject();
            });
        }

        private static System.Collections.Generic.IEnumerable<Control> Descendants(Control control)
        {
            return new[] { control }.Concat(control.Controls.Cast<Control>().SelectMany(Descendants));
        }
    }
}
