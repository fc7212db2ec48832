using System;
using System.Linq;
using System.Net;
using ModbusDeviceStandIn;
using Siemens.Automation.PMC;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;
using Xunit;

namespace PowerConfig.Tests
{
    /// <summary>The action texts of the sets' commands, which a device action's question and error messages name.</summary>
    public class Part009ActionTextTests
    {
        /// <summary>Every command of every device type's set reads an action text from the set's resources (no empty text, no bracketed key).</summary>
        [Fact]
        public void EveryCommandOfEverySetHasAnActionText()
        {
            var missing = TypeId.GetAllDevices().Select(x => x.GetParameterSet()).Distinct()
                .SelectMany(set => set.DictionaryCommands.Values.OfType<Command>().Select(command => set.Name + "/" + command.Name + ": " + command.ActionText))
                .Where(x => x.EndsWith(": ") || x.Contains("["))
                .ToList();
            Assert.True(missing.Count == 0, string.Join("\n", missing));
        }

        /// <summary>A PAC4200 whose stand-in is stopped: the Communication view's Accept (its change-connection action) fails with an error that names the action.</summary>
        [Fact]
        public void Pac4200ChangeConnectionErrorNamesTheAction()
        {
            int timeout = KernelSettings.Default.TimeoutForModbusTcp;
            KernelSettings.Default.TimeoutForModbusTcp = 10000;
            var feedback = new TestFeedback();
            AppDomain.CurrentDomain.SetData("FeedbackHandler", feedback);
            try
            {
                int port;
                using (var standIn = new ModbusDevice(0))
                {
                    standIn.Start();
                    port = standIn.Port;
                }
                Project project = Project.NewProject();
                var create = new CommandNewProjectItem(project.ObjectHandler, TypeId.PAC4200, InsertPosition.AsChild, project.MasterData.Handle, "Meter", false);
                ((Siemens.Automation.PMC.Business.Commands.ICommand)create).Do();
                Device device = ((ICreatorCommand)create).Handles.Single().GetBody<Device>();
                device.Handle.Communication.Tcp.HostAddress = HostAddress.FromIpAddress(IPAddress.Loopback);
                device.Handle.Communication.Tcp.Port = (ushort)port;

                // on the window thread, as the view's Accept runs it, behind its progress bar
                WindowThread.Run(() => device.CmdDeviceAction((Command)device.GetParameterSet().DictionaryCommands["ChangeConnection"], x => x.DisableConfirmation = true));
                Assert.False(device.CmdDeviceActionSucceed);
                Assert.Contains(feedback.Messages, x => x.EndsWith(" Change communication settings cannot be carried out."));
            }
            finally
            {
                AppDomain.CurrentDomain.SetData("FeedbackHandler", null);
                KernelSettings.Default.TimeoutForModbusTcp = timeout;
            }
        }

        /// <summary>A 3WL on Ethernet: Device > Reset > Reset last trip message asks (and traces) its question, or tells its error, naming that action, as the action deletes the message (it reads none).</summary>
        [Fact]
        public void Sentron3WLResetLastTripMessageQuestionNamesTheAction()
        {
            var feedback = new TestFeedback();
            AppDomain.CurrentDomain.SetData("FeedbackHandler", feedback);
            try
            {
                // a port of this machine bound for the test but not listening: the connection is refused
                var closed = new System.Net.Sockets.Socket(System.Net.Sockets.AddressFamily.InterNetwork, System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
                closed.Bind(new IPEndPoint(IPAddress.Loopback, 0));
                int port = ((IPEndPoint)closed.LocalEndPoint).Port;
                Project project = Project.NewProject();
                var create = new CommandNewProjectItem(project.ObjectHandler, TypeId.Sentron3WL, InsertPosition.AsChild, project.MasterData.Handle, "CB1", false);
                ((Siemens.Automation.PMC.Business.Commands.ICommand)create).Do();
                Device device = ((ICreatorCommand)create).Handles.Single().GetBody<Device>();
                // the PC interface the user picks in the communication settings (an internal setter)
                typeof(CommunicationParameters).GetProperty("PCInterface", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(device.Handle.Communication, "Ethernet");
                device.Handle.Communication.Tcp.HostAddress = HostAddress.FromIpAddress(IPAddress.Loopback);
                device.Handle.Communication.Tcp.Port = (ushort)port;

                // on the window thread, as the Device menu runs it, behind its progress bar
                WindowThread.Run(() => device.CmdDeviceAction((Command)device.GetParameterSet().DictionaryCommands["LastTripMessage"], x => x.DisableConfirmation = true));
                // the question (with a refused connection) or the error (a broken one) names the action
                Assert.Contains(feedback.Messages, x => x.EndsWith(" Do you want to run Reset last trip message?") || x.EndsWith(" Reset last trip message cannot be carried out."));
                closed.Close();
            }
            finally
            {
                AppDomain.CurrentDomain.SetData("FeedbackHandler", null);
            }
        }
    }
}
