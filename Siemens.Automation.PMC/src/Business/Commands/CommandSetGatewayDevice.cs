using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Business.Commands
{
    /// <summary>
    /// Puts a device behind a gateway device; without a gateway the device is detached from its
    /// gateway. The changes are recorded, so undo and redo replay them.
    /// </summary>
    public class CommandSetGatewayDevice : CommandBase
    {
        private readonly IProjectItemHandle m_GatewayHandle;
        private readonly IProjectItemHandle m_SlaveHandle;
        private readonly bool m_SetOnNewItem;
        private readonly bool m_UndoStateIntegrity;
        private ProjectMemento m_ProjectMemento;

        /// <param name="setOnNewItem">Forces the gateway's module configuration onto the device.</param>
        /// <param name="undoStateIntegrity">Kept for the callers; the recorded changes are undone as a whole either way.</param>
        public CommandSetGatewayDevice(IProjectItemHandle gatewayHandle, IProjectItemHandle slaveHandle, bool setOnNewItem, bool undoStateIntegrity)
            : base(() => Resources.CommandAdjustGatewaySettings_Text, CommandType.Normal)
        {
            m_GatewayHandle = gatewayHandle;
            m_SlaveHandle = slaveHandle;
            m_SetOnNewItem = setOnNewItem;
            m_UndoStateIntegrity = undoStateIntegrity;
        }

        protected override CommandResult Do()
        {
            if (!m_SlaveHandle.IsNotNull() || m_SlaveHandle.Index == null)
            {
                return CommandResult.Error;
            }

            IGatewayDevice gateway = m_GatewayHandle.IsNotNull() ? m_GatewayHandle.Communication as IGatewayDevice : null;
            if (m_GatewayHandle.IsNotNull() && (gateway == null || !gateway.IsValidGatewayFor(m_SlaveHandle.TypeId)))
            {
                return CommandResult.Error;
            }

            m_ProjectMemento = new ProjectMemento(m_SlaveHandle.Index.Project.NotificationHandler);
            using (m_ProjectMemento.StartRecording())
            {
                if (gateway == null)
                {
                    m_SlaveHandle.GatewayParentId = new ObjectId();
                }
                else
                {
                    gateway.AddSlave(m_SlaveHandle, m_SetOnNewItem);
                }
            }
            return m_ProjectMemento.HasChanges ? CommandResult.Success : CommandResult.SuccessNoChange;
        }

        protected override bool Undo()
        {
            if (m_ProjectMemento == null)
            {
                return false;
            }
            m_ProjectMemento.Undo();
            return true;
        }

        protected override bool Redo()
        {
            if (m_ProjectMemento == null)
            {
                return false;
            }
            m_ProjectMemento.Redo();
            return true;
        }
    }
}
