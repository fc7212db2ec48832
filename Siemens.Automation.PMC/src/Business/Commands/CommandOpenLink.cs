/*
 * Starts the stored link through the operating system shell, so a URL or file path opens in the
 * program registered for it; success is reported once Start returns.
 */
using System.Diagnostics;

namespace Siemens.Automation.PMC.Business.Commands
{
    public class CommandOpenLink : CommandBase
    {
        private readonly string m_Link;

        public CommandOpenLink(string link)
        {
            m_Link = link;
        }

        protected override CommandResult Do()
        {
            using (var process = new Process())
            {
                process.StartInfo.FileName = m_Link;
                process.StartInfo.UseShellExecute = true;
                process.Start();
            }

            return CommandResult.Success;
        }
    }
}
