using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using ModbusDeviceStandIn;
using Siemens.Automation.PMC;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Xunit;

namespace PowerConfig.Tests
{
    /// <summary>A device renamed as the Project tree renames it is named so in its messages and its Properties' Name.</summary>
    public class Part009DeviceNameTests : IDisposable
    {
        private readonly TestFeedback m_Feedback = new TestFeedback { Answer = DialogResult.Yes };
        private readonly ModbusDevice m_StandIn = new ModbusDevice(0);
        private readonly ProjectHandler m_Handler;
        private readonly string m_File = Path.Combine(Path.GetTempPath(), "names_" + Guid.NewGuid().ToString("N") + ".splx");

        public Part009DeviceNameTests()
        {
            AppDomain.CurrentDomain.SetData("FeedbackHandler", m_Feedback);
            KernelSettings.Default.TimeoutForModbusTcp = 10000;
            var app = new TestApplication();
            m_Handler = app.ProjectHandler = new ProjectHandler(app);
            m_Handler.CreateProject(new NewProject("", "", "Plant"));
        }

        public void Dispose()
        {
            m_Handler.CloseProject();
            m_StandIn.Dispose();
            AppDomain.CurrentDomain.SetData("FeedbackHandler", null);
            File.Delete(m_File);
        }

        /// <summary>A new device of the type renamed as Edit > Rename does.</summary>
        private IProjectItemHandle AddRenamed(TypeId typeId, string name)
        {
            var command = new CommandNewProjectItem(m_Handler.Project.ObjectHandler, typeId, InsertPosition.AsChild, m_Handler.Project.MasterData.Handle, "");
            Assert.True(CommandProcessor.Instance.Do(command).IsSuccess());
            IProjectItemHandle handle = ((ICreatorCommand)command).Handles.Single();
            Assert.True(CommandProcessor.Instance.Do(new CommandSetProjectItemName(m_Handler.Project.Index, handle, name, true)).IsSuccess());
            return handle;
        }

        /// <summary>The device's address and port as its Communication view sets them: the stand-in's.</summary>
        private void AtStandIn(IProjectItemHandle handle)
        {
            handle.Communication.Tcp.HostAddress = HostAddress.FromIpAddress(IPAddress.Loopback);
            handle.Communication.Tcp.Port = (ushort)m_StandIn.Port;
        }

        private static DeviceAction Run(Device device, string commandName)
        {
            DeviceAction action = null;
            device.CmdDeviceAction((Command)device.GetParameterSet().DictionaryCommands[commandName], x =>
            {
                x.DisableProgressBar = true;
                x.DisableCommunicationError = true;
                action = x;
            });
            return action;
        }

        /// <summary>A PAC4200 renamed M7 whose device has gone (its stand-in stopped): the action's error names M7.</summary>
        [Fact]
        public void StoppedPac4200IsNamedInItsError()
        {
            m_StandIn.Load(new StringReader("unit any\n"));
            m_StandIn.Start();
            IProjectItemHandle handle = AddRenamed(TypeId.PAC4200, "M7");
            AtStandIn(handle);
            m_StandIn.Dispose();

            DeviceAction action = Run(handle.GetBody<Device>(), "UploadConfiguration");
            Assert.True(action.Status.IsProblematic);
            Assert.StartsWith("The network connection to M7 is broken.", action.Status.Error.Text);
        }

        /// <summary>A 3WL10 renamed QX7, saved as and opened again: its Properties' Name is QX7, and so is the name its differences question gives.</summary>
        [Fact]
        public void Renamed3WL10KeepsItsNameInPropertiesAndQuestion()
        {
            var registers = new Dictionary<int, int>();
            byte[] name = Encoding.ASCII.GetBytes("3WL1006-2AA1".PadRight(20, (char)0));
            for (int i = 0; i < 10; i++) registers[2001 + i] = name[2 * i] << 8 | name[2 * i + 1];
            for (int i = 2011; i <= 2045; i++) registers[i] = 0;
            registers[2019] = 141; registers[2021] = 3; registers[2022] = 400;
            for (int i = 3001; i < 4035; i++) registers[i] = 0;
            m_StandIn.Load(new StringReader("unit any\n" + string.Concat(registers.Select(x => $"input {x.Key - 1} {x.Value}\n"))));
            m_StandIn.Start();
            AddRenamed(TypeId.Sentron3WL10, "QX7");
            m_Feedback.FileNames.Enqueue(m_File);
            Assert.True(CommandProcessor.Instance.Do(new CommandSaveProject(m_Handler, CommandSaveProject.Query.SaveAs)).IsSuccess());
            m_Handler.CloseProject();
            Assert.True(m_Handler.OpenProject(m_File));

            IProjectItemHandle handle = m_Handler.Project.Index.Items.Single(x => x.TypeId == TypeId.Sentron3WL10);
            var device = handle.GetBody<Device>();
            Assert.Equal("QX7", device.GetProperty<IProperty>("Name").Value.ToString());
            // the PC interface and device interface as its communication view sets them
            typeof(CommunicationParameters).GetProperty("PCInterface", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(handle.Communication, "Ethernet");
            handle.Communication.DeviceInterface = DeviceInterfaceEnum.Tcp;
            AtStandIn(handle);
            int rtuTimeout = KernelSettings.Default.TimeoutForModbusRtu;
            KernelSettings.Default.TimeoutForModbusRtu = 10000;
            try { Run(device, "ReadMessageLog"); }
            finally { KernelSettings.Default.TimeoutForModbusRtu = rtuTimeout; }
            Assert.Contains(m_Feedback.Messages, x => x.StartsWith("The configuration of QX7 differs from the device."));
        }
    }
}
