using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace PowerConfig.Tests
{
    /// <summary>
    /// The Com32 host (024) as 009's CommunicationMasterStep7PcfgClient starts it: it opens its named-pipe
    /// service for the given parent process and shuts down once that process is gone. (Mono's WCF hosts the
    /// pipe, but its client side has no duplex session channel over named pipes, so the read 009 then sends
    /// through the pipe is not run here.)
    /// </summary>
    public class Part024Com32Tests
    {
        [Fact]
        public void HostServesUntilItsParentIsGone()
        {
            using (var parent = Process.Start(new ProcessStartInfo("sleep", "1") { UseShellExecute = false }))
            using (var host = Process.Start(new ProcessStartInfo(Path.Combine(Path.GetDirectoryName(new Uri(typeof(Part024Com32Tests).Assembly.CodeBase).LocalPath), "Siemens.Automation.PMC.Com32.exe"), parent.Id.ToString()) { UseShellExecute = false }))
            {
                Assert.False(host.WaitForExit(500));
                Assert.True(host.WaitForExit(20000));
                Assert.Equal(0, host.ExitCode);
            }
        }
    }
}
