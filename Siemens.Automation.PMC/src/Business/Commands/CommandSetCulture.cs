
/*
 * Wraps a culture change as a command: the constructor stores the target, language and
 * initialization flag, and Do passes them unchanged to SetCulture.
 */
namespace Siemens.Automation.PMC.Business.Commands
{
    public class CommandSetCulture : CommandBase
    {
        #region Private fields

        private readonly IApplicationCulture m_Application;
        private readonly Language m_Language;
        private readonly bool m_IsInitializing;

        #endregion

        #region Construction

        /// <summary>
        /// Shorthand for a change that is not part of initialization; it passes false for
        /// isInitializing.
        /// </summary>
        public CommandSetCulture(IApplicationCulture application, Language language)
            : this(application, language, false)
        {
        }

        public CommandSetCulture(IApplicationCulture application, Language language, bool isInitializing)
        {
            m_Application = application;
            m_Language = language;
            m_IsInitializing = isInitializing;
        }
        #endregion

        protected override CommandResult Do()
        {
            m_Application.SetCulture(m_Language, m_IsInitializing);

            // Reports success once SetCulture returns, without checking any result from it.
            return CommandResult.Success;
        }
    }
}
