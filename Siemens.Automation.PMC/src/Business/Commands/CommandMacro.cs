/*
 * Groups several commands into one undoable unit. The commands run in the order they were added
 * and are undone in reverse order, and only the commands the last Do actually ran are undone or
 * redone.
 */
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Automation.PMC.Business.Commands
{
  public class CommandMacro : CommandBase, ICommandMacro, System.Collections.IEnumerable
  {
    private readonly IList<ICommand> m_Commands = new List<ICommand>();
    /// <summary>
    /// Number of commands run by the last Do, including one that failed. For example, if the second
    /// of four fails, the count is 2, so Undo touches only the first two, in reverse order.
    /// </summary>
    private int m_DoneCount;

    public CommandMacro()
    {
    }

    public CommandMacro(System.Func<string> getCommandName, CommandType commandType) : base(getCommandName, commandType)
    {
    }

    protected override CommandResult Do()
    {
      m_DoneCount = 0;
      foreach (var command in m_Commands)
      {
        var result = command.Do();
        ++m_DoneCount;
        if (!result.IsSuccess())
        {
          return result;
        }
      }

      return CommandResult.Success;
    }

    /// <summary>
    /// Children whose type is not Normal are skipped, and the children's return values are ignored,
    /// so the macro always reports true.
    /// </summary>
    protected override bool Undo()
    {
      foreach (var command in m_Commands.Take(m_DoneCount).Reverse())
      {
        if (command.CommandType == CommandType.Normal)
        {
          command.Undo();
        }
      }

      return true;
    }

    protected override bool Redo()
    {
      foreach (var command in m_Commands.Take(m_DoneCount))
      {
        if (command.CommandType == CommandType.Normal)
        {
          command.Redo();
        }
      }

      return true;
    }

    /// <summary>
    /// Any NoUndo child makes the whole macro NoUndo. A Normal child raises the macro to Normal
    /// only while the macro still has the default type.
    /// </summary>
    public void Add(ICommand command)
    {
      if (CommandType == default(CommandType) && command.CommandType == CommandType.Normal)
      {
        CommandType = CommandType.Normal;
      }
      else if (command.CommandType == CommandType.NoUndo)
      {
        CommandType = CommandType.NoUndo;
      }

      m_Commands.Add(command);
    }

    public void AddRange(IEnumerable<ICommand> commands)
    {
      foreach (var command in commands)
      {
        Add(command);
      }
    }

    /// <summary>
    /// Implementing IEnumerable together with Add lets a macro be filled using collection
    /// initializer syntax.
    /// </summary>
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return m_Commands.GetEnumerator();
    }
  }
}
