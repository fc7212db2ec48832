/*
 * Creates one CommandCreateMappedBreakerBds2 per overview breaker below the same parent and runs
 * them in order under one progress token, sized to the breaker count. The run stops at the first
 * unsuccessful command or when the token is stopped.
 */
using Siemens.Automation.PMC.Controls.Cockpits;
using System.Collections.Generic;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Commands
{
    class CommandCreateMappedBreakersBds : CreatorCommandBase
    {
        readonly List<ICommand> m_Commands;
        private readonly IFeedbackProgressToken m_ProgressToken;
        private readonly int m_BreakerCount;

        public CommandCreateMappedBreakersBds(ObjectHandlerProject objectHandler, IProjectItemHandle parent, IEnumerable<BdsOverviewBreaker> bdsOverviewBreakers)
            : base(() => Resources.CommandNewItem_Text)
        {
            // Created here and handed to every child command, which reports on it after running
            // its own macro.
            m_ProgressToken = FeedbackHandler.CreateProgress(Resource.CreatingDevice);
            m_Commands = new List<ICommand>();
            m_BreakerCount = 0;

            foreach (var breaker in bdsOverviewBreakers)
            {
                m_BreakerCount++;
                m_Commands.Add(new CommandCreateMappedBreakerBds2(objectHandler, parent, breaker, m_ProgressToken));
            }
        }

        protected override CommandResult Do()
        {
            CommandResult commandResult = CommandResult.Success;
            m_ProgressToken.Start(m_BreakerCount, 0, () =>
            {
                foreach (ICommand command in m_Commands)
                {
                    // Captured by the lambda, so once Start returns it holds the result of the
                    // last command that ran.
                    commandResult = command.Do();

                    if (!commandResult.IsSuccess())
                    {
                        break;
                    }

                    if (m_ProgressToken.IsStopped)
                    {
                        break;
                    }
                }
            });

            // A stopped token yields Canceled even when every command succeeded; with no breakers
            // and no stop the result stays Success.
            return m_ProgressToken.IsStopped ? CommandResult.Canceled : commandResult;
        }
    }
}
