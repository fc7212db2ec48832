namespace Siemens.Automation.PMC.Business.Commands
{
    /// <summary>
    /// Renames a project item; names are cut to what the index allows. With isUnique a name
    /// another item already has gets a numbered suffix.
    /// </summary>
    public class CommandSetProjectItemName : CommandBase
    {
        private readonly Index m_Index;
        private readonly IProjectItemHandle m_Handle;
        private readonly string m_Name;
        private readonly bool m_IsUnique;

        public CommandSetProjectItemName(Index index, IProjectItemHandle handle, string name, bool isUnique = false)
            : base(() => Resources.CommandSetItemName_Text, CommandType.Normal)
        {
            m_Index = index;
            m_Handle = handle;
            m_Name = name;
            m_IsUnique = isUnique;
        }

        protected override CommandResult Do()
        {
            string name = m_Index.Truncate(m_Name);
            if (m_IsUnique)
            {
                m_Index.SetUniqueItemName(m_Handle, name);
            }
            else
            {
                m_Handle.Name = name;
            }

            return CommandResult.Success;
        }
    }
}
