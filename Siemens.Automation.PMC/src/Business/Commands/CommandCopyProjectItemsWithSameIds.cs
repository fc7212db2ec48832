/*
 * Copies project items with the stored parameters through CopyProjectItemsWithSameIds and keeps
 * the returned handles in CopiedItemHandles. Do always reports success.
 */
using System;
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Business.Commands
{
    class CommandCopyProjectItemsWithSameIds : CommandBase
    {
        CopyProjectItemsWithSameIdsParameters m_CopyParameters;
        public IEnumerable<IProjectItemHandle> CopiedItemHandles { get; private set; }

        /// <summary>
        /// Without a title delegate the resource text names the command; otherwise the given
        /// delegate supplies the name.
        /// </summary>
        public CommandCopyProjectItemsWithSameIds(CopyProjectItemsWithSameIdsParameters copyParameters, Func<string> title = null) : base(() => title == null ? Resources.CommandCopyProjectItemsWithSameIds : title(), CommandType.Normal)
        {
            m_CopyParameters = copyParameters;
        }

        protected override CommandResult Do()
        {
            CopiedItemHandles = new CopyProjectItemsWithSameIds().Copy(m_CopyParameters);
            return CommandResult.Success;
        }

        protected override bool Undo()
        {
            return true;
        }
    }
}
