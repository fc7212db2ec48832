
/*
 * Imports Simaris devices as children of the target, then makes the target the gateway of each
 * created item. The import and each gateway assignment are run directly through their Do methods.
 */
namespace Siemens.Automation.PMC.Business.Commands
{
  public class CommandImportSimarisDevicesAndSetGateway : CommandBase
  {
    private readonly ObjectHandlerProject m_ObjectHandler;
    private readonly IProjectItemHandle m_TargetHandle;
    private readonly string m_ImportFileName;

    public CommandImportSimarisDevicesAndSetGateway(ObjectHandlerProject objectHandler, IProjectItemHandle targetHandle,
      string importFileName) : base(() => Resources.CommandImportSimarisAndSetGateway_Text)
    {
      m_ObjectHandler = objectHandler;
      m_TargetHandle = targetHandle;
      m_ImportFileName = importFileName;
    }

    protected override CommandResult Do()
    {
      ICreatorCommand commandImport = new CommandImportSimarisDevices(m_ObjectHandler, InsertPosition.AsChild, m_TargetHandle, m_ImportFileName);

      var commandResult = commandImport.Do();

      if (commandResult.IsSuccess())
      {
        // Only the items in the import's Handles are processed. The first gateway assignment that
        // does not succeed ends the loop and its result is returned, while earlier items keep
        // their gateway.
        foreach (var handle in commandImport.Handles)
        {
          commandResult = ((ICommand)new CommandSetGatewayDevice(m_TargetHandle, handle, setOnNewItem: false, undoStateIntegrity: false)).Do();

          if (!commandResult.IsSuccess())
            break;
        }
      }

      return commandResult;
    }
  }
}
