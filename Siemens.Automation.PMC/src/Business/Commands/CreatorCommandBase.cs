/*
 * Serves as the base for commands that produce project item handles. It exposes them and a
 * keep-focus flag through ICreatorCommand, while subclasses set or override the protected members.
 */
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Automation.PMC.Business.Commands
{
    public abstract class CreatorCommandBase : CommandBase, ICreatorCommand
    {
        /// <summary>
        /// Explicit interface members forward to the virtual protected ones, so an override changes
        /// what interface callers see.
        /// </summary>
        IEnumerable<IProjectItemHandle> ICreatorCommand.Handles => Handles;

        bool ICreatorCommand.IsKeepFocus => IsKeepFocus;

        protected virtual IProjectItemHandle[] Handles { get; set; }

        protected virtual bool IsKeepFocus => false;

        protected CreatorCommandBase()
        {
        }

        protected CreatorCommandBase(System.Func<string> getCommandName, CommandType commandType = CommandType.Normal) : base(getCommandName, commandType)
        {
        }

        public string GetHandles()
        {
            // A null array gives the "<No handles>" marker, while an empty array gives an empty
            // string.
            if (Handles == null)
            {
                return "<No handles>";
            }

            // Each handle becomes "name(type)". Distinct keeps one copy of identical strings.
            var elements = Handles.Select(x => x.NameAndObjId + "(" + x.TypeId + ")").Distinct().ToArray();
            if (elements.Length == 0)
            {
                return string.Empty;
            }

            return string.Join(",", elements);
        }
    }
}
