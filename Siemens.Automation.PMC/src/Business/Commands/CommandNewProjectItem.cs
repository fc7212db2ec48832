using Siemens.Automation.PMC.Controls.Navigation;

namespace Siemens.Automation.PMC.Business.Commands
{
    /// <summary>
    /// Creates one project item of the given type relative to the target. Unless told otherwise,
    /// the new item becomes the current item.
    /// </summary>
    public class CommandNewProjectItem : CreatorCommandBase
    {
        private readonly ObjectHandlerProject m_ObjectHandler;
        private readonly TypeId m_TypeId;
        private readonly InsertPosition m_InsertPosition;
        private readonly IProjectItemHandle m_TargetHandle;
        private readonly string m_Name;
        private readonly bool m_IsSetCurrentItem;

        public CommandNewProjectItem(ObjectHandlerProject objectHandler, TypeId typeId, InsertPosition insertPosition, IProjectItemHandle targetHandle, string name = "", bool isSetCurrentItem = true)
            : base(() => Resources.CommandNewItem_Text, CommandType.Normal)
        {
            m_ObjectHandler = objectHandler;
            m_TypeId = typeId;
            m_InsertPosition = insertPosition;
            m_TargetHandle = targetHandle;
            m_Name = name;
            m_IsSetCurrentItem = isSetCurrentItem;
        }

        protected override CommandResult Do()
        {
            Handles = new[] { m_ObjectHandler.CreateProjectItem(m_TypeId, m_InsertPosition, m_TargetHandle, m_Name) };

            if (m_IsSetCurrentItem)
            {
                CommandProcessor.Instance.Do(new CommandSetCurrentItem(new NavigationContext { Handle = Handles[0] }, NavigationCommand.Default));
            }

            return CommandResult.Success;
        }
    }
}
