using System.Globalization;
using System.Text;
using System.Threading;
using dnsservices;
using Xunit;

namespace PowerConfig.Tests
{
    public class PnNameConverterTests
    {
        [Fact]
        public void StationNameIsEncodedToDnsFormAndDecodedBack()
        {
            StringBuilder encoded = new StringBuilder();
            Assert.Equal(PnNameConverter.DnsNameConvertStatus.NoError, PnNameConverter.EncodePnNameOfStation("PLC_1", null, null, encoded));
            Assert.DoesNotContain("_", encoded.ToString());
            Assert.Equal(PnNameConverter.DnsNameConvertStatus.NoError, PnNameConverter.DecodePnNameOfStation(encoded.ToString(), out string decoded));
            Assert.Equal("plc_1", decoded);
        }

        [Theory]
        [InlineData("PLC_1", "PN-IO", "IO_SYSTEM", "plc_1.pn-io.io_system")]
        [InlineData("PLC_1", null, "IO system.1", "plc_1.io system.1")]
        [InlineData("PLC_1", "PN-IO", null, "plc_1.pn-io")]
        public void StationNameWithInterfaceAndIoSystemIsDecodedBack(string cpu, string interfaceName, string ioSystem, string expected)
        {
            StringBuilder encoded = new StringBuilder();
            Assert.Equal(PnNameConverter.DnsNameConvertStatus.NoError, PnNameConverter.EncodePnNameOfStation(cpu, interfaceName, ioSystem, encoded));
            Assert.Equal(PnNameConverter.DnsNameConvertStatus.NoError, PnNameConverter.DecodePnNameOfStation(encoded.ToString(), out string decoded));
            Assert.Equal(expected, decoded);
        }

        [Fact]
        public void StationNameEncodingDoesNotDependOnTheCultureAndAZeroPaddedNameDecodes()
        {
            StringBuilder invariant = new StringBuilder();
            PnNameConverter.EncodePnNameOfStation("IO_DEVICE", "PN-IO", "IO_SYSTEM", invariant);
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            StringBuilder turkish = new StringBuilder();
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("tr-TR");
                Assert.Equal(PnNameConverter.DnsNameConvertStatus.NoError, PnNameConverter.EncodePnNameOfStation("IO_DEVICE", "PN-IO", "IO_SYSTEM", turkish));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
            Assert.Equal(invariant.ToString(), turkish.ToString());

            // A name read from a C buffer carries its terminating zeros.
            StringBuilder encoded = new StringBuilder();
            PnNameConverter.EncodePnNameOfStation("PLC_1", null, null, encoded);
            Assert.Equal(PnNameConverter.DnsNameConvertStatus.NoError, PnNameConverter.DecodePnNameOfStation(encoded + "\0\0\0", out string decoded));
            Assert.Equal("plc_1", decoded);
        }
    }
}
