/*
 * Wraps any function as a command. Do runs the function while a project memento records changes. A
 * successful run that left the project unchanged becomes SuccessNoChange, and any other result
 * passes through as it is.
 */
using System;
using Siemens.Automation.PMC.Business.Notification;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Commands
{
  public class CommandFunction : CommandBase
  {
    private readonly INotificationHandlerProject m_NotificationHandler;
    private readonly Func<CommandResult> m_Action;

    public CommandFunction(INotificationHandlerProject notificationHandler, Func<string> getCommandName, Func<CommandResult> action) : base(getCommandName, CommandType.Normal)
    {
      m_NotificationHandler = notificationHandler;
      m_Action = action;
    }

    protected override CommandResult Do()
    {
      var projectMemento = new ProjectMemento(m_NotificationHandler);
      using (projectMemento.StartRecording())
      {
        var result = m_Action();
        if (result.IsSuccess() && !projectMemento.HasChanges)
        {
          return CommandResult.SuccessNoChange;
        }

        return result;
      }
    }
  }
}
