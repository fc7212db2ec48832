using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Devices;
using Xunit;

namespace PowerConfig.Tests
{
    /// <summary>Every device type of 009 is created in a project as the main window's "new item" command creates it.</summary>
    public class Part009DeviceTypesTests
    {
        /// <summary>Each device type (its parameter set loaded) is added to a new project, reports its type and gets its communication from its set.</summary>
        [Fact]
        public void EveryDeviceTypeIsCreatedInAProject()
        {
            var others = new[] { TypeId.Sentron3WL, TypeId.Sentron3WT, TypeId.PAC2200, TypeId.PAC1500 };
            var failed = new List<string>();
            foreach (TypeId typeId in TypeId.GetAllDevices().Except(others).ToList())
            {
                try
                {
                    Project project = Project.NewProject();
                    var command = new CommandNewProjectItem(project.ObjectHandler, typeId, InsertPosition.AsChild, project.MasterData.Handle, "Device", false);
                    ((Siemens.Automation.PMC.Business.Commands.ICommand)command).Do();
                    Device device = ((ICreatorCommand)command).Handles.Single().GetBody<Device>();
                    if (device.Handle.TypeId != typeId) failed.Add(typeId + ": " + device.Handle.TypeId);
                    Assert.NotNull(device.Handle.Communication);
                }
                catch (System.Exception e)
                {
                    failed.Add(typeId + ": " + e);
                }
            }
            Assert.True(failed.Count == 0, string.Join("\n", failed));
        }
    }
}
