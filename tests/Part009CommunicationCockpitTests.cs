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
            WindowThread.Run(ShowCockpitAndSetAddress);
        }

        private static void ShowCockpitAndSetAddress()
        {
            var processor = (ICommandProcessor)CommandProcessor.Instance;
            SynchronizationContext mainContext = processor.MainContext;
            processor.MainContext = new SynchronizationContext();
            var app = new TestApplication();
            var handler = app.ProjectHandler = new ProjectHandler(app);
            handler.CreateProject(app);
            try
            {
                var command = new CommandNewProjectItem(handler.Project.ObjectHandler, TypeId.PAC2200, InsertPosition.AsChild, handler.Project.MasterData.Handle, "", false);
                CommandProcessor.Instance.Do(command);
                Device device = ((ICreatorCommand)command).Handles.First().GetBody<Device>();
                using (var form = new Form { Width = 800, Height = 600 })
                {
                    var page = new CockpitControl { Dock = DockStyle.Fill };
                    form.Controls.Add(page);
                    form.Show();
                    page.SetCockpit(device, device.GetParameterSet().GetCockpits()["Communication"]);

                    var control = page.GetChild<CommunicationDisplayControl>();
                    var hostAddress = Descendants(control).OfType<TextEdit>().Single(x => x.Name == "textEditDeviceParameterHostAddress");
                    Assert.True(hostAddress.Visible);
                    Assert.NotEqual(IPAddress.Loopback, device.Handle.Communication.Tcp.HostAddress.IpAddress);
                    hostAddress.Text = "127.0.0.1";
                    typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(hostAddress, new object[] { new KeyPressEventArgs('\r') });

                    Assert.Equal(IPAddress.Loopback, device.Handle.Communication.Tcp.HostAddress.IpAddress);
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
