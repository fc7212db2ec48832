using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Com32;
using Siemens.Automation.PMC.Protocols.Modbus;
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

        /// <summary>An executor in the host that writes a value gives it back with its address.</summary>
        private class WriteExecutor : ICommandExecutorWithReturnValues
        {
            public int NumberOfSteps { get { return 1; } }
            public CallStateEnum? Result { get { return CallStateEnum.Finished; } }
            public bool Step() { return false; }

            public List<Tuple<IAddress, ushort[]>> GetReturnValues()
            {
                return new List<Tuple<IAddress, ushort[]>> { Tuple.Create((IAddress)new AddressWithTransportValue(100, 2, 0, 0, 0) { TransportValue = new ushort[] { 1, 2 } }, new ushort[] { 1, 2 }) };
            }
        }

        /// <summary>The return values that the host's executor hands over to the pipe keep the values their addresses carry.</summary>
        [Fact]
        public void ReturnedAddressesKeepTheirTransportValues()
        {
            var returned = new CommandExecutorCom32Server(new WriteExecutor()).GetReturnValues();

            Assert.Equal(new ushort[] { 1, 2 }, Assert.Single(returned).Item1.TransportValue);
        }
    }
}
