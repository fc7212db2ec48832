/*
 * Runs the mass-parameterization import with the gateway option switched on, so each imported
 * device also gets the insert-under device as its gateway.
 */
using System;
using System.Linq;
namespace Siemens.Automation.PMC.Business.Commands
{
  public class CommandImportMassParameterizationDevicesAndSetGateway : CreatorCommandBase
  {

    private readonly Project m_Project;
    private readonly System.String m_FileName;
    private readonly IProjectItemHandle m_InsertUnderDevice;

    public CommandImportMassParameterizationDevicesAndSetGateway(String fileName, IProjectItemHandle insertUnderDeviceName, Project project)
    {
      m_InsertUnderDevice = insertUnderDeviceName;
      m_FileName = fileName;
      m_Project = project;
    }

    protected override CommandResult Do()
    {
      // Runs the inner command directly, takes over its handles and returns its result as this
      // command's result.
      ICommand commandImportMassParameterize = new CommandImportMassParameterizationDevices(m_FileName, m_InsertUnderDevice, m_Project, true);
      var result = commandImportMassParameterize.Do();
      // Handles is copied into a new array when the inner command set it, and stays null when it
      // did not.
      Handles = ((ICreatorCommand)commandImportMassParameterize).Handles?.ToArray();
      return result;
    }
  }
}
