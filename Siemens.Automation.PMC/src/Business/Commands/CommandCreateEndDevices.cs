/*
 * Builds one mapped end-device creation command for each supplied overview device and runs them in
 * order under one shared progress token. The constructor creates the token and the child commands
 * and gives the same token to every child, which reports one progress step after it runs. Do
 * starts the token with the device count as its total. It stops at the first child that fails or
 * once the token reports that it was stopped.
 */
namespace Siemens.Automation.PMC.Business.Commands
{
    using Siemens.Automation.PMC.Controls.Cockpits;
    using System.Collections.Generic;
    using Siemens.Automation.PMC.Properties;
    using Siemens.Automation.PMC.Utils;

    /// <summary>
    /// Creates end devices based on number of circuit breakers
    /// </summary>
    internal class CommandCreateEndDevices : CreatorCommandBase
    {
        /// <summary>
        /// Holds the child commands in the order of the input sequence, which is enumerated only
        /// once, here in the constructor.
        /// </summary>
        private readonly List<ICommand> m_Commands;
        private readonly IFeedbackProgressToken m_ProgressToken;
        /// <summary>
        /// Counts the input devices and serves as the progress total: three devices give a total of
        /// 3, and each child adds 1.
        /// </summary>
        private readonly int m_BreakerCount;

        /// <summary>
        /// Initializes a new instance of the <see cref="CommandCreateEndDevices"/> class.
        /// </summary>
        /// <param name="objectHandler">The object handler.</param>
        /// <param name="parent">The parent.</param>
        /// <param name="cdcEndDevcies">The CDC end devices.</param>
        public CommandCreateEndDevices(ObjectHandlerProject objectHandler, IProjectItemHandle parent, IEnumerable<CdcOverviewDevice> cdcEndDevcies)
          : base(() => Resources.CommandNewItem_Text, CommandType.Normal)
        {
            m_ProgressToken = FeedbackHandler.CreateProgress(Resource.CreatingDevice, true);
            m_Commands = new List<ICommand>();
            m_BreakerCount = 0;

            foreach (var device in cdcEndDevcies)
            {
                m_BreakerCount++;
                m_Commands.Add(new CommandCreateMappedEndDevice2(objectHandler, parent, device, m_ProgressToken));
            }
        }

        protected override CommandResult Do()
        {
            var returnVal = CommandResult.Success;
            // The loop runs inside the token's Start callback, and returnVal is captured so that
            // the last child's result outlives the callback.
            m_ProgressToken.Start(m_BreakerCount, 0, () =>
            {
                foreach (var command in m_Commands)
                {
                    returnVal = command.Do();
                    if (!returnVal.IsSuccess())
                    {
                        break;
                    }

                    // Stopping is checked after each child, so the child in progress always
                    // finishes before the loop exits.
                    if (m_ProgressToken.IsStopped)
                    {
                        return;
                    }
                }
            });

            // A stopped token replaces the children's result with Canceled, even when every child
            // that ran succeeded.
            return m_ProgressToken.IsStopped? CommandResult.Canceled : returnVal;
        }
    }
}
