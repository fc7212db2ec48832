/*
 * Raises events when undo or redo state changes and after each undo or redo;
 * SetNotificationHandler takes the project-level notification handler.
 */
using System;
using Siemens.Automation.PMC.Business.Notification;

namespace Siemens.Automation.PMC.Business.Commands
{
    public interface IUndoHandlerEvents
    {
        event EventHandler<UndoStateChangedEventArgs> UndoStateChanged;
        event EventHandler<UndoStateChangedEventArgs> RedoStateChanged;

        event EventHandler<EventArgs> AfterUndo;
        event EventHandler<EventArgs> AfterRedo;

        void SetNotificationHandler(INotificationHandlerProject notificationHandler);
    }
}
