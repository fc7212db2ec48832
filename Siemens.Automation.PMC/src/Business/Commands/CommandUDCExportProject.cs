/*
 * Copies project items while keeping their object ids, links the first copied UDC item to the
 * triggering item and gives that UDC item the triggering item's communication settings. If the
 * triggering item itself is not among the copies, its links are removed, it is marked deleted and
 * it is taken out of its index.
 */
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Automation.PMC.Business.Commands
{
    internal class CommandUDCExportProject : CommandBase
    {
        private IProjectItemHandle m_TriggeringItemHandle;
        private CopyProjectItemsWithSameIdsParameters m_CopyParameters;

        internal CommandUDCExportProject(IProjectItemHandle triggeringItemHandle, CopyProjectItemsWithSameIdsParameters copyParameters) : 
            base(() => Resources.CommandUDCExportProject, CommandType.Normal)
        {
            m_TriggeringItemHandle = triggeringItemHandle;
            m_CopyParameters = copyParameters;
        }

        protected override CommandResult Do()
        {
            var copier = new CopyProjectItemsWithSameIds();
            var copiedItems = copier.Copy(m_CopyParameters);

            // Null when the copy holds no UDC item, in which case the communication step below is
            // skipped.
            var udcHandle = copiedItems.FirstOrDefault(i => i.TypeId == TypeId.UDC);
            m_TriggeringItemHandle.Links.AddLinks(udcHandle);

            RemoveTriggeringItemHandleIfNecessary(copiedItems);

            if (udcHandle != null)
            {
                SetCommunicationByTriggeringDevice(udcHandle);
            }
            return CommandResult.Success;
        }

        private void SetCommunicationByTriggeringDevice(IProjectItemHandle udcItem)
        {
            udcItem.Communication = m_TriggeringItemHandle.Communication;
        }

        private void RemoveTriggeringItemHandleIfNecessary(IEnumerable<IProjectItemHandle> copiedItems)
        {
            // All is true for an empty sequence, so a copy that returns nothing also removes the
            // triggering item.
            if (copiedItems.All(i => i.ObjectId != m_TriggeringItemHandle.ObjectId))
            {
                m_TriggeringItemHandle.Links.RemoveAll();
                m_TriggeringItemHandle.IsDeleted = true;
                m_TriggeringItemHandle.Index.RemoveItems(new[] { m_TriggeringItemHandle });
            }
        }
    }
}
