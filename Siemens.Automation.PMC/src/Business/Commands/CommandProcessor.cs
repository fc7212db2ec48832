/*
 * Runs all commands through a singleton on the main synchronization context and keeps bounded undo
 * and redo stacks. A depth counter tells nested calls apart: only the outermost call of a Normal
 * command is counted, records project changes in a memento and is wrapped as an auto-undo command
 * that gets pushed, so commands run from inside another command are never pushed on their own.
 * While the runtime is running, checkpoints hide the entries that existed when it started from the
 * undo and redo texts and state. Undo and Redo move commands between the stacks, log them and
 * raise state events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Business.Notification;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Commands
{
   public class CommandProcessor : ICommandProcessor, IUndoCommandProcessor, IUndoHandlerEvents, IServiceProvider
   {
      private static readonly ICommandProcessor s_Instance = new CommandProcessor();
      /// <summary>
      /// Guards m_UndoStackCounter, which both Do and IsCommandRunning access.
      /// </summary>
      private readonly object m_UndoStackCounterLock = new object();

      private SynchronizationContext m_SynchronizationContext;
      private INotificationHandlerProject m_NotificationHandlerProject;
      private readonly BoundedStack<ICommand> m_UndoStack;
      private readonly BoundedStack<ICommand> m_RedoStack;
      /// <summary>
      /// Number of Do calls currently executing; zero at the start of Do means the call is the
      /// outermost one.
      /// </summary>
      private int m_UndoStackCounter;
      private IRuntime m_Runtime;
      /// <summary>
      /// Stack sizes captured when the runtime started running; entries up to these counts are left
      /// out of the texts and state. Both are zero when the runtime is not running.
      /// </summary>
      private int m_OnlineCheckPointUndo;
      private int m_OnlineCheckPointRedo;
      /// <summary>
      /// Counts the outermost Normal commands that have been started, whatever their result.
      /// </summary>
      private int m_CommandCounter;
      public event EventHandler<CommandDoEventArgs> BeforeDo;
      public event EventHandler<CommandDoEventArgs> AfterDo;
      public event EventHandler<UndoStateChangedEventArgs> UndoStateChanged;
      public event EventHandler<UndoStateChangedEventArgs> RedoStateChanged;

      public event EventHandler<EventArgs> AfterUndo;
      public event EventHandler<EventArgs> AfterRedo;
      public static ICommandProcessor Instance
      {
         get { return s_Instance; }
      }

      private CommandProcessor()
      {
         // Both stacks share the maximum size from the kernel settings.
         m_UndoStack = new BoundedStack<ICommand>(KernelSettings.Default.MaxUndoStackSize);
         m_RedoStack = new BoundedStack<ICommand>(KernelSettings.Default.MaxUndoStackSize);
      }

      int ICommandProcessor.CommandCounter
      {
         get { return m_CommandCounter; }
      }

      bool ICommandProcessor.IsCommandRunning
      {
         get
         {
            lock(m_UndoStackCounterLock)
            {
               return m_UndoStackCounter > 0;
            }
         }
      }

      SynchronizationContext ICommandProcessor.MainContext
      {
         // Resolved lazily and cached: a value set earlier, else the caller's current context,
         // else a plain SynchronizationContext, whose Send runs the delegate directly on the
         // calling thread. The first read fixes the context unless it was set before.
         get { return m_SynchronizationContext = m_SynchronizationContext ?? SynchronizationContext.Current ?? new SynchronizationContext(); }
         set { m_SynchronizationContext = value; }
      }

      CommandResult ICommandProcessor.Do(ICommand command)
      {
         var result = CommandResult.Success;

         // result starts as Success and is overwritten by the delegate with the outcome of the
         // private Do.
         DispatchType.Send.Dispatch(((ICommandProcessor)this).MainContext, () =>
         {
            result = Do(command);
         });

         return result;
      }

      IEnumerable<string> ICommandProcessor.GetUndoCommandTexts()
      {
         var resourceManager = PMC.Properties.Resource.ResourceManager;
         // Only entries beyond the checkpoint are listed: with 7 entries and a checkpoint of 5,
         // two texts result. If the stack has shrunk below the checkpoint, Take gets a negative
         // count and yields nothing, so the empty text is returned.
         var commands = m_UndoStack.Take(m_UndoStack.Count - m_OnlineCheckPointUndo).ToArray();

         if(commands.Length == 0)
         {
            // An empty stack still yields one text, so callers such as TriggerUndoRedoStateChanged
            // can always take the first element.
            return new[] { resourceManager.GetString("UndoEmpty_Text") };
         }

         // Falls back to the bare command text when the resource is missing.
         var format = resourceManager.GetString("UndoNotEmpty_Text") ?? "{0}";

         return commands.Select(command => string.Format(format, command.Text));
      }

      IEnumerable<string> ICommandProcessor.GetRedoCommandTexts()
      {
         var resourceManager = PMC.Properties.Resource.ResourceManager;
         var commands = m_RedoStack.Take(m_RedoStack.Count - m_OnlineCheckPointRedo).ToArray();

         if(commands.Length == 0)
         {
            return new[] { resourceManager.GetString("RedoEmpty_Text") };
         }

         var format = resourceManager.GetString("RedoNotEmpty_Text") ?? "{0}";

         return commands.Select(command => string.Format(format, command.Text));
      }

      void IUndoCommandProcessor.Undo()
      {
         var ccommand = m_UndoStack.Peek();
         // The command is undone before it is moved to the redo stack, so if Undo throws, both
         // stacks stay unchanged.
         ccommand.Undo();
         Utils.Logging.Logger.Logger.AddLogEntry(
                                                  ccommand.Text, Utils.Logging.Logger.BufferType.Command, GetType().Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);
                                               m_RedoStack.Push(m_UndoStack.Pop());
         if(ccommand is AutoUndoCommand)
         {
            // After undoing an auto-undo command the current item becomes its first handle; with
            // no handles, null is passed and the log shows an empty name.
            var firstItem = ((AutoUndoCommand)ccommand).Handles.FirstOrDefault();
            Instance.Do(new CommandSetCurrentItem(firstItem));
            Utils.Logging.Logger.Logger.AddLogEntry(
                                                     "Set current item to " + (firstItem != null ? firstItem.NameAndObjId + "(" + firstItem.TypeId + ")" : "") + ".", Utils.Logging.Logger.BufferType.Command, GetType().Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }
        else
        {
            if(ccommand is ICommandWithLog)
            {     
               Utils.Logging.Logger.Logger.AddLogEntry(
                                                        "Effected handles: " + ((ICommandWithLog)ccommand).GetHandles(), Utils.Logging.Logger.BufferType.Command, GetType().Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);
	        }
         }
         TriggerUndoRedoStateChanged();
         EventHandlerExtensions.Trigger(this, AfterUndo);
      }

      void IUndoCommandProcessor.Redo()
      {
         // Redo does nothing when the redo stack is empty.
         if(m_RedoStack.Count > 0)
         {
            var ccommand = m_RedoStack.Peek();
            ccommand.Redo();
            Utils.Logging.Logger.Logger.AddLogEntry(
                                                     ccommand.Text, Utils.Logging.Logger.BufferType.Command, GetType().Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);
                                                     m_UndoStack.Push(m_RedoStack.Pop());
            if(ccommand is AutoUndoCommand)
            {
               // Redo selects the last handle, whereas Undo selects the first.
               var lastItem = ((AutoUndoCommand)ccommand).Handles.LastOrDefault();
               Instance.Do(new CommandSetCurrentItem(lastItem));
               Utils.Logging.Logger.Logger.AddLogEntry(
                                                        "Set current item to " + (lastItem != null ? lastItem.NameAndObjId + "(" + lastItem.TypeId + ")" : "") + ".", Utils.Logging.Logger.BufferType.Command, GetType().Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            else
            {
               if(ccommand is ICommandWithLog)
               {
                  Utils.Logging.Logger.Logger.AddLogEntry(
                                                           "Effected handles: " + ((ICommandWithLog)ccommand).GetHandles(), Utils.Logging.Logger.BufferType.Command, GetType().Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);
               }
            }

            TriggerUndoRedoStateChanged();
            EventHandlerExtensions.Trigger(this, AfterRedo);
         }
      }

      void IUndoCommandProcessor.Clear()
      {
         // Unsubscribes from the previous runtime before subscribing to the current instance, so
         // repeated Clear calls keep only one subscription.
         if(m_Runtime != null)
         {
            m_Runtime.AfterRuntimeModeChanged -= OnAfterRuntimeModeChanged;
         }

         m_Runtime = Runtime.Runtime.Instance;
         m_Runtime.AfterRuntimeModeChanged += OnAfterRuntimeModeChanged;

         m_UndoStack.Clear();
         Utils.Logging.Logger.Logger.AddLogEntry(
                                                  "UndoStack.Clear", Utils.Logging.Logger.BufferType.Command, GetType().Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);
                                               m_RedoStack.Clear();
         Utils.Logging.Logger.Logger.AddLogEntry(
                                                  "RedoStack.Clear", Utils.Logging.Logger.BufferType.Command, GetType().Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);
                                               // With both checkpoints at zero the texts and state
                                               // again cover the whole stacks.
                                               m_OnlineCheckPointUndo = 0;
         m_OnlineCheckPointRedo = 0;
         TriggerUndoRedoStateChanged();
      }

      object IServiceProvider.GetService(Type serviceType)
      {
         // IUndoHandlerEvents is the only service this provider returns; any other type gives
         // null.
         if(serviceType == typeof(IUndoHandlerEvents))
         {
            return this;
         }
         return null;
      }


      void IUndoHandlerEvents.SetNotificationHandler(INotificationHandlerProject notificationHandler)
      {
         // This handler is passed to each memento created for an outermost Normal command.
         m_NotificationHandlerProject = notificationHandler;
      }

      private CommandResult Do(ICommand command)
      {
         CommandResult ret;
         var doEventArgs = new CommandDoEventArgs(command);
         // BeforeDo is raised outside the try, so an exception from a handler leaves the method
         // without AfterDo.
         EventHandlerExtensions.Trigger(this, BeforeDo, doEventArgs);
         try
         {
            ICommandProcessor _this = this;
            ProjectMemento memento = null;
            // The depth is read before the increment below, so only an outermost Normal command is
            // counted and gets a memento; all other calls run with memento null.
            if(_this.IsCommandRunning == false && command.CommandType == CommandType.Normal)
            {
               m_CommandCounter++;
               memento = new ProjectMemento(m_NotificationHandlerProject); // project state changes will be recorded
            }

            lock(m_UndoStackCounterLock)
            {
               m_UndoStackCounter++;
            }

            // The Disposable lowers the depth again even when command.Do throws.
            using(new Disposable(() =>
            {
               lock(m_UndoStackCounterLock)
               {
                  m_UndoStackCounter--;
               }
            }))
            {
               using(memento.StartRecordingSafe())
               {
                  ret = command.Do();
               }
            }

            // Checked after the depth is back to its old value, so this matches the check above;
            // the command is replaced by an AutoUndoCommand holding it and its memento, and that
            // wrapper is what gets pushed.
            var autoUndo = _this.IsCommandRunning == false && command.CommandType == CommandType.Normal;
            if(autoUndo)
            {
               command = new AutoUndoCommand(command, memento);
            }

            // Stacks change only for an outermost call that returned Success; Canceled and Error
            // results are never pushed.
            if(_this.IsCommandRunning == false && ret == CommandResult.Success)
            {
               switch (command.CommandType)
               {
                  // NoChange commands are only logged and leave both stacks untouched.
                  case CommandType.NoChange:
                     Utils.Logging.Logger.Logger.AddLogEntry(
                                                              "Push NoChange command: " + command.Text + ".", Utils.Logging.Logger.BufferType.Command, GetType().Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);
                                                           if(command is ICommandWithLog)
                     {
                        Utils.Logging.Logger.Logger.AddLogEntry(
                                                                 "Effected handles: " + ((ICommandWithLog)command).GetHandles(), Utils.Logging.Logger.BufferType.Command, GetType().Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);
                                                              }
                     break;

                  case CommandType.Normal:
                     m_UndoStack.Push(command);
                     Utils.Logging.Logger.Logger.AddLogEntry(
                                                              "Push Normal command: " + command.Text + ".", Utils.Logging.Logger.BufferType.Command, GetType().Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);
                                                           if(command is ICommandWithLog)
                     {
                        Utils.Logging.Logger.Logger.AddLogEntry(
                                                                 "Effected handles: " + ((ICommandWithLog)command).GetHandles(), Utils.Logging.Logger.BufferType.Command, GetType().Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);
                     }
                     // A newly pushed command discards redo history, together with the redo
                     // checkpoint.
                     m_RedoStack.Clear();
                     m_OnlineCheckPointRedo = 0;
                     TriggerUndoRedoStateChanged();
                     break;

                  case CommandType.NoUndo:
                     ((IUndoCommandProcessor)this).Clear();
                     Utils.Logging.Logger.Logger.AddLogEntry("Push NoUndo command: " + command.Text + ".", Utils.Logging.Logger.BufferType.Command, GetType().Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);
                                                           if(command is ICommandWithLog)
                     {
                        Utils.Logging.Logger.Logger.AddLogEntry(
                                                                 "Effected handles: " + ((ICommandWithLog)command).GetHandles(), Utils.Logging.Logger.BufferType.Command, GetType().Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);
                     }
                     break;

                  default:
                     Utils.Logging.Logger.Logger.AddLogEntry("Argument out of range exception.", Utils.Logging.Logger.BufferType.Command, GetType().Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);
                                                           if(command is ICommandWithLog)
                     {
                        Utils.Logging.Logger.Logger.AddLogEntry(
                                                                 "Effected handles: " + ((ICommandWithLog)command).GetHandles(), Utils.Logging.Logger.BufferType.Command, GetType().Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);
                     }
                     Utils.Logging.Logger.Logger.Dump();
                     // Thrown inside the try, so the catch below turns it into an Error result.
                     throw new ArgumentOutOfRangeException();
               }
            }
         }
         catch(Exception e)
         {
            // Any exception, from the command or from the stack handling, becomes Error; it is
            // logged with its stack trace and the log is dumped.
            ret = CommandResult.Error;
            Utils.Logging.Logger.Logger.AddLogEntry(
                                                     string.Format("Exception occured at command {0} ({1}): message: {2}, stackTrace: {3}", command.Text, command, e.Message, e.StackTrace), Utils.Logging.Logger.BufferType.Command, GetType().Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);
                                                  if(command is ICommandWithLog)
            {
               Utils.Logging.Logger.Logger.AddLogEntry(
                                                        "Effected handles: " + ((ICommandWithLog)command).GetHandles(), Utils.Logging.Logger.BufferType.Command, GetType().Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);
                                                     }
            Utils.Logging.Logger.Logger.Dump();
         }
         finally
         {
            EventHandlerExtensions.Trigger(this, AfterDo, doEventArgs);
         }

         // On Error, command is undone if its CommandType is Normal: the wrapper if it was
         // created, or the raw command if command.Do threw before wrapping.
         if(ret.IsError() && command.CommandType == CommandType.Normal)
         {
            command.Undo();
         }

         return ret;
      }

      private void OnAfterRuntimeModeChanged(object sender, RuntimeEventArgs e)
      {
         // On start the current stack sizes become checkpoints; on stop they reset to zero, so the
         // older entries are listed again.
         if(e.Running)
         {
            m_OnlineCheckPointUndo = m_UndoStack.Count;
            m_OnlineCheckPointRedo = m_RedoStack.Count;
         }
         else
         {
            m_OnlineCheckPointUndo = 0;
            m_OnlineCheckPointRedo = 0;
         }

         TriggerUndoRedoStateChanged();
      }

      private void TriggerUndoRedoStateChanged()
      {
         // First cannot fail, because both text methods always return at least one element.
         var nextUndo = ((ICommandProcessor)this).GetUndoCommandTexts().First();
         var nextRedo = ((ICommandProcessor)this).GetRedoCommandTexts().First();

         // The second argument is true when no entries lie beyond the checkpoint, for example 3
         // undo entries with a checkpoint of 3.
         EventHandlerExtensions.Trigger(this, UndoStateChanged, new UndoStateChangedEventArgs(nextUndo, m_UndoStack.Skip(m_OnlineCheckPointUndo).Any() == false));
         EventHandlerExtensions.Trigger(this, RedoStateChanged, new UndoStateChangedEventArgs(nextRedo, m_RedoStack.Skip(m_OnlineCheckPointRedo).Any() == false));
      }
   }
}
