using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using CommunicationSettings.CPUtils;
using CommunicationSettings.Security;
using dnsservices;
using Siemens.Automation.PMC.S7DosApi;
using Siemens.Common.Trace;
using Xunit;

namespace PowerConfig.Tests
{
    public class SmallLibrariesTests
    {
        [Fact]
        public void StationNameWithoutCrcIsRefused()
        {
            Assert.Equal(PnNameConverter.DnsNameConvertStatus.InvalidCrc, PnNameConverter.DecodePnNameOfStation("plc-1.pn-io", out string decoded));
            Assert.Equal("plc-1.pn-io", decoded);
        }

        [Fact]
        public void SafeStringEncryptPassesTheTextThroughTheNativeLibrary()
        {
            SecureString secure = new SecureString();
            foreach (char c in "geheim")
                secure.AppendChar(c);
            Assert.Equal(Encoding.UTF8.GetBytes("geheim"), new SafeString(secure).Encrypt());
        }

        [Fact]
        public void DirectProfibusConnectionWritesAndReadsADataSetAndTheLifeListShowsTheSlave()
        {
            S7DosDirectProfibusConnection connection = new S7DosDirectProfibusConnection(3, 1000);
            connection.Connect();
            try
            {
                connection.WriteDataSet(0, 47, "FA01001B");
                Assert.Equal("FA01001B", connection.ReadDataset(0, 47));
            }
            finally
            {
                connection.Disconnect();
            }
            Assert.False(connection.Connected);
            Assert.Equal(0, S7DosConnection.GetProfibusLifeList(S7PGPCInterface.GetCurrentAccessPoint())[3]);
        }

        [Fact]
        public void AccessPointsAndLogicalDevicesAreListed()
        {
            Assert.Equal(new[] { "S7ONLINE", "DPONLINE" }, LogName.GetLogNames().Select(n => n.Name));
            List<string> logDevices = EpaApiManager.GetLogDevices();
            Assert.Contains("CP_L2_1:", logDevices);
            Assert.Contains("TCPIP.1", logDevices);
        }

        [Fact]
        public void DownloadSpeedOfAFileShorterThanOneReportIsKeptInRange()
        {
            // 1000 bytes in one report of 50 ms: 20 bytes per ms, raised to the 100 KB/s minimum
            EpaApiEvent.SetDownloadSpeedKBPerSec(50, 1000);
            Assert.Equal(EpaApiEvent.theDownloadSpeedKBPerSecMin, EpaApiEvent.theDownloadSpeedKBPerSec);
        }

        [Fact]
        public void TraceLoggerWritesAnEntry()
        {
            Logger.Log("access point {0} opened", "S7ONLINE");
            Assert.Contains("    access point S7ONLINE opened", File.ReadAllText(TraceConcept.TraceFile));
        }

        [Fact]
        public void TraceLogFileGivenWithoutAFolderIsOpened()
        {
            string name = "p037_" + System.Guid.NewGuid().ToString("N") + ".log";
            LoggerImpl.LogFile = name;
            try
            {
                Assert.True(File.Exists(name));
            }
            finally
            {
                LoggerImpl.LogFile = string.Empty;
                File.Delete(name);
            }
        }
    }
}
