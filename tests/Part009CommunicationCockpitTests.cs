using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Siemens.Automation.PMC;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Notification;
using Siemens.Automation.PMC.Controls.Cockpits;
using Siemens.Automation.PMC.Controls.Cockpits.Communication;
using Xunit;

namespace PowerConfig.Tests
{
    /// <summary>009's Communication cockpit, set in the workspace's cockpit page as the main window shows it.</summary>
    public class Part009CommunicationCockpitTests
    {
        /// <summary>The PAC2200's Communication cockpit makes its control for the device; the address typed in its host address field and taken with Enter is the device's IP address in the project.</summary>
        [Fact]
        public void AddressSetInCockpitIsDevicesAddress()
        {
            // on the window thread, where the project's notifications to the cockpit are posted
            WindowThread.Run(() => ShowCockpit(TypeId.PAC2200, (device, control) =>
            {
                var hostAddress = Descendants(control).OfType<TextEdit>().Single(x => x.Name == "textEditDeviceParameterHostAddress");
                Assert.True(hostAddress.Visible);
                Assert.NotEqual(IPAddress.Loopback, device.Handle.Communication.Tcp.HostAddress.IpAddress);
                hostAddress.Text = "127.0.0.1";
                PressEnter(hostAddress);

                Assert.Equal(IPAddress.Loopback, device.Handle.Communication.Tcp.HostAddress.IpAddress);
            }));
        }

        /// <summary>A PAC3220's cockpit offers its Ethernet port and the PROFINET modules; shown for a device on Ethernet it keeps the device there (its port stays editable) and the port taken with Enter is the device's port.</summary>
        [Fact]
        public void Pac3220StaysOnEthernetAndTakesPort()
        {
            WindowThread.Run(() => ShowCockpit(TypeId.PAC3220, (device, control) =>
            {
                var port = Descendants(control).OfType<SpinEdit>().Single(x => x.Name == "spinEditDeviceParameterPort");
                Assert.Equal(DeviceInterfaceProtocol.Ethernet, device.Handle.Communication.DeviceInterface);
                Assert.False(port.Properties.ReadOnly);
                port.Text = "1502";
                PressEnter(port);

                Assert.Equal((ushort)1502, device.Handle.Communication.Tcp.Port);
            }));
        }

        private static void PressEnter(Control edit)
        {
            typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(edit, new object[] { new KeyPressEventArgs('\r') });
        }

        private static void ShowCockpit(TypeId typeId, Action<Device, CommunicationDisplayControl> check)
        {
            var processor = (ICommandProcessor)CommandProcessor.Instance;
            SynchronizationContext mainContext = processor.MainContext;
            processor.MainContext = new SynchronizationContext();
            var app = new TestApplication();
            var handler = app.ProjectHandler = new ProjectHandler(app);
            handler.CreateProject(app);
            try
            {
                var command = new CommandNewProjectItem(handler.Project.ObjectHandler, typeId, InsertPosition.AsChild, handler.Project.MasterData.Handle, "", false);
                CommandProcessor.Instance.Do(command);
                Device device = ((ICreatorCommand)command).Handles.First().GetBody<Device>();
                using (var form = new Form { Width = 800, Height = 600 })
                {
                    var page = new CockpitControl { Dock = DockStyle.Fill };
                    form.Controls.Add(page);
                    form.Show();
                    page.SetCockpit(device, device.GetParameterSet().GetCockpits()["Communication"]);

                    check(device, page.GetChild<CommunicationDisplayControl>());
                    page.CloseProject();
                }
            }
            finally
            {
                handler.Dispose();
                processor.MainContext = mainContext;
            }
        }

        private static IEnumerable<Control> Descendants(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Descendants(x)));
        }
    }
}
