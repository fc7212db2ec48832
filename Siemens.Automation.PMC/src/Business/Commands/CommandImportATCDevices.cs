/*
 * Imports a single ATC device from a file and inserts it into the project. Do reads the file into
 * an ATCDevice, creates an ATC5300 project item at the given position relative to the target, and
 * copies the imported parameters onto it. The new item becomes the command's only handle.
 */
using System.IO;
using Siemens.Automation.PMC.Business.ATCImport;

namespace Siemens.Automation.PMC.Business.Commands
{
  public class CommandImportATCDevices : CreatorCommandBase
  {
    private readonly ObjectHandlerProject m_ObjectHandler;
    private readonly InsertPosition m_InsertPosition;
    private readonly IProjectItemHandle m_TargetHandle;
    private readonly string m_ImportFileName;

    public CommandImportATCDevices(ObjectHandlerProject objectHandler, InsertPosition insertPosition, IProjectItemHandle targetHandle,
      string importFileName)
      : base(() => Resources.CommandImportATC_Text)
    {
      m_ObjectHandler = objectHandler;
      m_InsertPosition = insertPosition;
      m_TargetHandle = targetHandle;
      m_ImportFileName = importFileName;
    }

    protected override CommandResult Do()
    {
      // A missing file is not treated as an error: nothing is created, Handles is not assigned
      // here, and Success is returned.
      if (File.Exists(m_ImportFileName))
      {
        var atcDevice = ImportItem(m_ImportFileName);
        if (atcDevice == null)
        {
          return CommandResult.Canceled;
        }

        CreateItem(atcDevice, m_TargetHandle);
      }

      return CommandResult.Success;
    }

    private void CreateItem(ATCDevice atcDevice, IProjectItemHandle targetHandle)
    {
      var createProjectItem = m_ObjectHandler.CreateProjectItem(TypeId.ATC5300, m_InsertPosition, targetHandle, "");

      atcDevice.AssignATCParameters(createProjectItem);
      Handles = new[] {createProjectItem};
    }

    private static ATCDevice ImportItem(string importFileName)
    {
      var atcDevice = new ATCDevice();
      // Any failure to open or read the file comes back as null, which Do turns into Canceled.
      if (!atcDevice.Open(importFileName))
      {
        return null;
      }

      return atcDevice;
    }
  }
}
