/*
 * Wraps another creator command and runs it unchanged. Through ICreatorCommand it exposes only the
 * inner command's handles that pass a predicate.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Automation.PMC.Business.Commands
{
    public class CreatorCommandFilter : CreatorCommandBase, ICreatorCommand
    {
        private readonly ICreatorCommand m_CreatorCommand;
        private readonly Func<IProjectItemHandle, bool> m_Filter;

        /// <summary>
        /// The interface property is re-implemented here, so callers get a lazily filtered view.
        /// The inherited protected Handles stays unset, so GetHandles returns "&lt;No handles&gt;".
        /// </summary>
        IEnumerable<IProjectItemHandle> ICreatorCommand.Handles => m_CreatorCommand.Handles.Where(x => m_Filter(x));

        public CreatorCommandFilter(ICreatorCommand creatorCommand, Func<IProjectItemHandle, bool> filter)
        {
            m_CreatorCommand = creatorCommand;
            m_Filter = filter;
        }

        protected override CommandResult Do()
        {
            return m_CreatorCommand.Do();
        }
    }
}
